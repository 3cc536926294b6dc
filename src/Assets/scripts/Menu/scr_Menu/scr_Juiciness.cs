/*
 * Runs a per-object queue of tweens in FixedUpdate. Callers enqueue blocks with addAnimation (one
 * tween) or addAnimations (a list run side by side). Each pass evaluates every tween of the
 * current block against the time the block started, and a block ends only when all of its tweens
 * report done in the same pass. When the queue is empty, an IDLE block takes over and plays
 * whichever looping sine motions setIdleAnimation switched on, around the pose captured when
 * idling began. isFinished reports that the queue has drained, and stopAllAnimations abandons both
 * the current block and the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class scr_Juiciness : MonoBehaviour 
{
    /// <summary>
    /// Action codes dispatched in FixedUpdate. Any other value counts as finished on every pass, so
    /// its block ends at the next check.
    /// </summary>
    public const int DONTSHOWBYSCALE = 0;
    public const int PAUSE = 1;
    public const int IDLE = 2;

    public const int ZOOMIN = 3;
    public const int ROTATE = 4;
    public const int TRANSLATEX = 5;
    public const int TRANSLATEY = 6;
    public const int FADE = 7;
    public const int DONTSHOWBYALPHA = 8;
    public const int WAIT = 9;
    public const int FLIPHORIZONTAL = 10;
    public const int FLIPVERTICAL = 11;

    /// <summary>
    /// Easing codes read by applyEasingFunction. Any other code returns 0 and never counts as
    /// finished, so a block holding it never ends.
    /// </summary>
    public const int NOEASE = 0;
    public const int OUTBACKCUBIC = 1;
    public const int OUTCUBIC = 2;
    public const int ELASTIC = 3;
    public const int IMMEDIATELY = 4;
    public const int OUTBACKCUBICSMALL = 5;

    /// <summary>
    /// Idle kinds for setIdleAnimation and stopIdleAnimation. They reuse the numbers 0 to 3
    /// independently of the action and easing codes.
    /// </summary>
    public const int ROTATEIDLE = 0;
    public const int HORIZONTALVIBRATEIDLE = 1;
    public const int VERTICALVIBRATEIDLE = 2;
    public const int ZOOMINOUTIDLE = 3;


    /// <summary>
    /// Looping idle motions, each switched on with its own amplitude and speed. They play only
    /// while an IDLE block runs, which means only while the queue is empty.
    /// </summary>
    bool rotate = false;
    float rotateAmplitude;
    float rotateSpeed;

    bool horizontalVibrate = false;
    float horizontalVibrateAmplitude;
    float horizontalVibrateSpeed;

    bool verticalVibrate = false;
    float verticalVibrateAmplitude;
    float verticalVibrateSpeed;

    bool zoomInOut = false;
    float zoomInOutAmplitude;
    float zoomInOutSpeed;


    /// <summary>
    /// Rest pose used by the idle motions, and by _rotate and the flips for the components they
    /// don't animate. It is captured in Start and again each time idling begins.
    /// </summary>
    Vector3 position;
    Quaternion rotation;
    Vector3 scale;

    /// <summary>
    /// animationsFromBlockFinished counts the tweens of the current block that passed their end in
    /// the last pass, and it is reset before each pass. animationsInBlockFinished lets
    /// controllNewAnimation take the next block, and animationsFinished is the value isFinished
    /// returns.
    /// </summary>
    int animationsFromBlockFinished = 0;
    bool animationsInBlockFinished = true;
    bool animationsFinished = true;
    /// <summary>
    /// animations holds blocks, each an ArrayList of EasingContainer, in first-in first-out order.
    /// animationsToExecute is the block currently playing.
    /// </summary>
    System.Collections.Queue animations = new System.Collections.Queue();
    System.Collections.ArrayList animationsToExecute;

    /// <summary>
    /// Real-time start of the current block. Every tween in the block measures elapsed time from
    /// here, which is what makes them run in parallel.
    /// </summary>
    float animationStartTime;

	// Use this for initialization
	void Start () 
    {        
        position = transform.position;
        rotation = transform.rotation;
        scale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () 
    {
        
	}
    

    /// <summary>
    /// Order matters: the previous pass's count is checked first, then the next block or an idle
    /// block is installed, and only then is the counter reset and the block played. Because a block
    /// is installed before the loop, animationsToExecute is already set on the very first pass.
    /// </summary>
    void FixedUpdate()
    {
        controlFinishedBlock();

        controllNewAnimation();

        animationsFromBlockFinished = 0;
        foreach (EasingContainer gameObjectAnimation in animationsToExecute)  
        {	        
            switch(gameObjectAnimation.getAction())
            {
                case ZOOMIN:
                    _zoomIn(gameObjectAnimation);
                    break;
                
                case ROTATE:
                    _rotate(gameObjectAnimation);
                    break;
            
                case IDLE:
                    _idle();
                    break;

                case PAUSE:
                    _pause(gameObjectAnimation);
                    break;
                
                case DONTSHOWBYSCALE:
                    _dontShowByScale(gameObjectAnimation);
                    break;
                
                case TRANSLATEX:
                    _translateX(gameObjectAnimation);
                    break;
                
                case TRANSLATEY:
                    _translateY(gameObjectAnimation);
                    break;
            
                case FADE:
                    _fade(gameObjectAnimation);
                    break;
            
                case DONTSHOWBYALPHA:
                    _dontShowByAlpha(gameObjectAnimation);
                    break;
            
                case WAIT:
                    _wait(gameObjectAnimation);
                    break;

                case FLIPHORIZONTAL:
                    _flipHorizontal(gameObjectAnimation);
                    break;
                 
                case FLIPVERTICAL:
                    _flipVertical(gameObjectAnimation);
                    break;

                default:
                    animationsFromBlockFinished++;
                    break;
            }
        }  
    }

    /// <summary>
    /// A block is done when every one of its tweens reported finished in the previous pass. For
    /// example, a block holding 2 s TRANSLATEX and TRANSLATEY ends on the first pass where both
    /// have run past 2 s. isFinished turns true only if the queue is also empty at that moment.
    /// </summary>
    void controlFinishedBlock()
    {
        if (animationsToExecute != null && animationsToExecute.Count == animationsFromBlockFinished)
        {
            if (animations.Count == 0)
            {
                animationsFinished = true;
            }

            animationsInBlockFinished = true;
            animationsFromBlockFinished = 0;
        }
    }

    public bool isFinished()
    {
        return animationsFinished;
    }

    /// <summary>
    /// Starts the next queued block as soon as the current one is marked done, and restarts the
    /// shared clock. With nothing queued, it installs a one-item IDLE block. _idle never counts as
    /// finished, but animationsInBlockFinished stays true, so any block queued later is taken on
    /// the next pass.
    /// </summary>
    void controllNewAnimation()
    {
        if (animationsInBlockFinished && animations.Count != 0)
        {
            animationsInBlockFinished = false;
            animationsToExecute = (System.Collections.ArrayList)animations.Dequeue();            
            animationStartTime = Time.realtimeSinceStartup;
        }
        else if(animationsInBlockFinished && animations.Count == 0)
        {
            // The rest pose and clock are captured only when entering idle, not on every idle
            // pass. Without this, the sine motions would restart each step instead of running
            // smoothly.
            if(animationsToExecute == null || ((EasingContainer)animationsToExecute[0]).getAction() != IDLE)
            {
                position = transform.position;
                rotation = transform.rotation;
                scale = transform.localScale;

                animationStartTime = Time.realtimeSinceStartup;
            }

            animationsToExecute = new System.Collections.ArrayList();
            animationsToExecute.Add(new EasingContainer(IDLE, NOEASE, 0, 0, 0));
        }        
    }

    /// <summary>
    /// Sets both x and y scale to the eased value, so start and end values are absolute scales. For
    /// example, 0 to 1 grows the object from nothing to a scale of 1.
    /// </summary>
    void _zoomIn(EasingContainer animationToExecute)
    {
        float zoom = 0.0f;        
        zoom = applyEasingFunction(animationToExecute);        
        transform.localScale = new Vector3(zoom, zoom, transform.localScale.z);    
    }

    /// <summary>
    /// The eased value is written straight into the quaternion's z component, not converted from an
    /// angle. x, y and w come from the rest rotation.
    /// </summary>
    void _rotate(EasingContainer animationToExecute)
    {
        float rotate = 0.0f;
        rotate = applyEasingFunction(animationToExecute);
        transform.rotation = new Quaternion(rotation.x, rotation.y, rotate, rotation.w);
    }

    /// <summary>
    /// Positions are local, so values are relative to the parent, and only the animated axis
    /// changes.
    /// </summary>
    void _translateX(EasingContainer animationToExecute)
    {
        float translateX = 0.0f;
        translateX = applyEasingFunction(animationToExecute);
        transform.localPosition = new Vector3(translateX, transform.localPosition.y, transform.localPosition.z);
    }

    void _translateY(EasingContainer animationToExecute)
    {
        float translateY = 0.0f;
        translateY = applyEasingFunction(animationToExecute);
        transform.localPosition = new Vector3(transform.localPosition.x, translateY, transform.localPosition.z);
    }

    /// <summary>
    /// PAUSE and WAIT change nothing on the object. Evaluating the easing only serves to count the
    /// step as done once its duration has passed.
    /// </summary>
    void _pause(EasingContainer animationToExecute)
    {
        applyEasingFunction(animationToExecute);
    }

    /// <summary>
    /// Keeps the object at zero scale for the duration. noEase is called only so the step counts as
    /// finished once the time runs out.
    /// </summary>
    void _dontShowByScale(EasingContainer animationToExecute)
    {
        transform.localScale = new Vector3(0.0f, 0.0f, 1.0f);
        noEase(animationStartTime, Time.realtimeSinceStartup, animationToExecute.getStartValue(), animationToExecute.getEndValue(), animationToExecute.getDuration());              
    }

    /// <summary>
    /// Zeroes the alpha of a SpriteRenderer, which also resets its tint to white, and of a
    /// TextMesh, which keeps its colour, for the duration. The noEase result is used only to track
    /// completion.
    /// </summary>
    void _dontShowByAlpha(EasingContainer animationToExecute)
    {
        if(GetComponent<SpriteRenderer>() != null)
            GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        if (GetComponent<TextMesh>() != null)
        {
            TextMesh textMesh = GetComponent<TextMesh>();
            textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, 0.0f);
        }

        noEase(animationStartTime, Time.realtimeSinceStartup, animationToExecute.getStartValue(), animationToExecute.getEndValue(), animationToExecute.getDuration());

        if (animationsInBlockFinished)
        {
            if(GetComponent<SpriteRenderer>() != null)
                GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, animationToExecute.getEndValue());

            if(GetComponent<TextMesh>() != null)
            {
                TextMesh textMesh = GetComponent<TextMesh>();
                textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, animationToExecute.getEndValue());
            }
        }                
    }

    /// <summary>
    /// Sets alpha to the eased value. A SpriteRenderer also gets a white tint, and a TextMesh is
    /// used only when there is no SpriteRenderer. For example, OUTCUBIC from 1 to 0 over 1 s gives
    /// alpha 0.125 at 0.5 s.
    /// </summary>
    void _fade(EasingContainer animationToExecute)
    {
        float fade = 0.0f;
        fade = applyEasingFunction(animationToExecute);       

        if (GetComponent<SpriteRenderer>() != null)
            GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, fade);        
        else if(GetComponent<TextMesh>() != null)
        {
            TextMesh textMesh = GetComponent<TextMesh>();
            textMesh.color = new Color(textMesh.color.r, textMesh.color.g, textMesh.color.b, fade);
        }            
    }

    void _wait(EasingContainer animationToExecute)
    {
        applyEasingFunction(animationToExecute);
    }

    /// <summary>
    /// Works like _rotate, but the eased value goes into the x component here and the y component
    /// in _flipHorizontal.
    /// </summary>
    void _flipVertical(EasingContainer animationToExecute)
    {
        float flipVertical = 0.0f;
        flipVertical = applyEasingFunction(animationToExecute);        
        transform.rotation = new Quaternion(flipVertical, rotation.y, rotation.z, rotation.w);        
    }

    void _flipHorizontal(EasingContainer animationToExecute)
    {
        float flipHorizontal = 0.0f;
        flipHorizontal = applyEasingFunction(animationToExecute);
        transform.rotation = new Quaternion(rotation.x, flipHorizontal, rotation.z, rotation.w);
    }

    

    /// <summary>
    /// Every curve uses the block's shared start time. A curve counts itself finished, and returns
    /// the end value, only on a pass where elapsed time exceeds its duration. IMMEDIATELY finishes
    /// on its first pass.
    /// </summary>
    float applyEasingFunction(EasingContainer animationToExecute)
    {
        switch (animationToExecute.getEasingFunction())
        {
            case NOEASE:
                return noEase(animationStartTime, Time.realtimeSinceStartup, animationToExecute.getStartValue(), animationToExecute.getEndValue(), animationToExecute.getDuration());                

            case OUTBACKCUBIC:
                return outBackCubic(animationStartTime, Time.realtimeSinceStartup, animationToExecute.getStartValue(), animationToExecute.getEndValue(), animationToExecute.getDuration());                

            case OUTCUBIC:                
                return outCubic(animationStartTime, Time.realtimeSinceStartup, animationToExecute.getStartValue(), animationToExecute.getEndValue(), animationToExecute.getDuration());                

            case ELASTIC:
                return elastic(animationStartTime, Time.realtimeSinceStartup, animationToExecute.getStartValue(), animationToExecute.getEndValue(), animationToExecute.getDuration());                

            case IMMEDIATELY:
                return immediately(animationToExecute.getEndValue());

            case OUTBACKCUBICSMALL:
                return outBackCubicSmall(animationStartTime, Time.realtimeSinceStartup, animationToExecute.getStartValue(), animationToExecute.getEndValue(), animationToExecute.getDuration());

            default:
                return 0.0f;

        }
    }

    /// <summary>
    /// Applies each switched-on idle motion on top of the rest pose, and several can run at once.
    /// </summary>
    void _idle()
    {
        if(rotate)
        {
            _rotateIdle();       
        }

        if(horizontalVibrate)
        {
            _horizontalVibrateIdle();
        }

        if(verticalVibrate)
        {
            _verticalVibrateIdle();
        }

        if(zoomInOut)
        {
            _zoomInOutIdle();
        }
        
    }

    /// <summary>
    /// Adds a sine offset to the rest rotation's quaternion z component, keeping the current x, y
    /// and w.
    /// </summary>
    void _rotateIdle()
    {
        transform.rotation = new Quaternion(transform.rotation.x, transform.rotation.y, rotateAmplitude * Mathf.Sin((Time.realtimeSinceStartup - animationStartTime) * rotateSpeed) + rotation.z, transform.rotation.w);
    }

    /// <summary>
    /// Every idle motion computes amplitude * sin(elapsed * speed) + rest value. For example,
    /// amplitude 0.1 and speed π put x at rest + 0.1 at 0.5 s and back at rest at 1 s. This one
    /// writes the world position.
    /// </summary>
    void _horizontalVibrateIdle()
    {
        transform.position = new Vector3(horizontalVibrateAmplitude * Mathf.Sin((Time.realtimeSinceStartup - animationStartTime) * horizontalVibrateSpeed) + position.x, transform.position.y, transform.position.z);
    }

    void _verticalVibrateIdle()
    {
        transform.position = new Vector3(transform.position.x, verticalVibrateAmplitude * Mathf.Sin((Time.realtimeSinceStartup - animationStartTime) * verticalVibrateSpeed) + position.y, transform.position.z);
    }

    /// <summary>
    /// Applies the same sine offset to x and y, so the object stays in proportion while pulsing
    /// between rest minus and rest plus the amplitude.
    /// </summary>
    void _zoomInOutIdle()
    {
        transform.localScale = new Vector3(zoomInOutAmplitude * Mathf.Sin((Time.realtimeSinceStartup - animationStartTime) * zoomInOutSpeed) + scale.x, zoomInOutAmplitude * Mathf.Sin((Time.realtimeSinceStartup - animationStartTime) * zoomInOutSpeed) + scale.y, transform.localScale.z);
    }

    //Easing Functions
    //inicio + (fim - inicio) * tempoAtual/maximoTempo
    float noEase(float startTime, float currentTime, float startValue, float endValue, float duration)
    {
        // For example, going from 0 to 10 over 2 s gives 2.5 after 0.5 s. Because the check comes
        // first, a zero duration returns the end value as soon as any time has passed.
        if (currentTime - startTime > duration)
        {
            animationsFromBlockFinished++;
            return endValue;
        }

        return (endValue - startValue) * (currentTime - startTime) / duration + startValue;
    }

    //inicio + (fim - inicio) * (4t^3 - 9t^2 + 6t)
    float outBackCubic(float startTime, float currentTime, float startValue, float endValue, float duration)
    {            
        // 4t³ - 9t² + 6t equals 1 at t = 1 and peaks at 1.25 at t = 0.5. The value therefore
        // overshoots the end by a quarter of the distance halfway through, then settles back.
        float t = (currentTime - startTime) / duration;
        //https://www.desmos.com/calculator/1cw1fxatri

        if (currentTime - startTime > duration)
        {
            animationsFromBlockFinished++;
            return endValue;
        }

        return (endValue - startValue) * (4 * t * t * t - 9 * t * t + 6 * t) + startValue;
    }

    float outBackCubicSmall(float startTime, float currentTime, float startValue, float endValue, float duration)
    {
        // The coefficients sum to 1 (0.355 - 0.6125 + 2.71 - 6 + 4.5475), so the curve lands on
        // the end value at t = 1. At t = 0.5 it is about 1.085, a smaller overshoot than
        // outBackCubic's 1.25.
        float t = (currentTime - startTime) / duration;

        if (currentTime - startTime > duration)
        {
            animationsFromBlockFinished++;
            return endValue;
        }
        return (endValue - startValue) * (0.355f * t * t * t * t * t - 0.6125f * t * t * t * t + 2.71f * t * t * t - 6 * t * t + 4.5475f * t) + startValue;
    }

    //https://www.desmos.com/calculator/pbywonkz9n
    //inicio + (fim - inicio) * (t^3 - 3t^2 + 3t)
    float outCubic(float startTime, float currentTime, float startValue, float endValue, float duration)
    {        
        // This equals 1 - (1 - t)³: fast at the start, with zero speed at the end. At t = 0.5 it
        // has covered 87.5% of the distance.
        float t = (currentTime - startTime) / duration;

        if (currentTime - startTime > duration)
        {
            animationsFromBlockFinished++;
            return endValue;
        }

        return (endValue - startValue) * (t * t * t - 3 * t * t + 3 * t) + startValue;
    }

    float elastic(float startTime, float currentTime, float startValue, float endValue, float duration)
    {
        // The coefficients 33 - 106 + 126 - 67 + 15 sum to 1, so the curve ends on the end value.
        // It is about 1.15 at t = 0.25 and about 0.91 at t = 0.5, so it swings around the end
        // before settling.
        float t = (currentTime - startTime) / duration;
        //https://www.desmos.com/calculator/v3stsulpcm
        if (currentTime - startTime > duration)
        {
            animationsFromBlockFinished++;
            return endValue;
        }

        return (endValue - startValue) * (33 * t * t * t * t * t - 106 * t * t * t * t + 126 * t * t * t - 67 * t * t + 15 * t) + startValue;
    }

    float immediately(float endValue)
    {
        animationsFromBlockFinished++;
        return endValue;
    }

    /// <summary>
    /// Wraps a single tween in its own block, so consecutive calls play one after another.
    /// isFinished turns false at once, before the block has started.
    /// </summary>
    public void addAnimation(int action, int easingFunction, float startValue, float endValue, float duration)
    {
        animationsFinished = false;
        System.Collections.ArrayList animationsToExecute = new System.Collections.ArrayList();
        animationsToExecute.Add(new EasingContainer(action, easingFunction, startValue, endValue, duration));
        animations.Enqueue(animationsToExecute);
    }

    /// <summary>
    /// The whole list becomes one block whose tweens run together. The list is queued as given, not
    /// copied.
    /// </summary>
    public void addAnimations(System.Collections.ArrayList easingContainers)
    {
        animationsFinished = false;
        animations.Enqueue(easingContainers);
    }

    /// <summary>
    /// Switches an idle motion on, or replaces its amplitude and speed if it is already on. Unknown
    /// kinds are ignored. The motion shows only while the queue is empty.
    /// </summary>
    public void setIdleAnimation(int idleAnimation, float amplitude, float speed)
    {
        switch(idleAnimation)
        {
            case ROTATEIDLE:
                rotate = true;
                rotateAmplitude = amplitude;
                rotateSpeed = speed;
                break;

            case HORIZONTALVIBRATEIDLE:
                horizontalVibrate = true;
                horizontalVibrateAmplitude = amplitude;
                horizontalVibrateSpeed = speed;
                break;

            case VERTICALVIBRATEIDLE:
                verticalVibrate = true;
                verticalVibrateAmplitude = amplitude;
                verticalVibrateSpeed = speed;
                break;

            case ZOOMINOUTIDLE:
                zoomInOut = true;
                zoomInOutAmplitude = amplitude;
                zoomInOutSpeed = speed;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Switches a motion off, and the object keeps whatever offset it had at that moment.
    /// </summary>
    public void stopIdleAnimation(int idleAnimation)
    {
        switch (idleAnimation)
        {
            case ROTATEIDLE:
                rotate = false;
                break;

            case HORIZONTALVIBRATEIDLE:
                horizontalVibrate = false;
                break;

            case VERTICALVIBRATEIDLE:
                verticalVibrate = false;
                break;

            case ZOOMINOUTIDLE:
                zoomInOut = false;
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Drops the queued blocks and marks the current block done. The next FixedUpdate then abandons
    /// that block where it is, without jumping to its end value, and starts whatever has been
    /// queued by then or begins idling. isFinished returns true immediately.
    /// </summary>
    public void stopAllAnimations()
    {
        animations.Clear();
        animationsInBlockFinished = true;
        animationsFinished = true;
        animationsFromBlockFinished = 0;
    }
}
