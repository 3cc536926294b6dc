/*
 * Animates a hand sprite together with the firstOperator and secondOperator objects and their
 * texts, showing an operator being dragged from a real operator's place to a target x on the other
 * side, over and over while the real operators are left alone. After a 3.5 s delay, Update picks
 * each frame which real operator to demonstrate, based on their connection state and their side of
 * x = 0, and queues the sequence on five scr_Juiciness queues. A new sequence is queued only once
 * the hand's queue has drained. Clicking either real operator fades all five objects out, and
 * after release a 1.5 s wait comes before the next sequence.
 */
using UnityEngine;
using System.Collections;

public class scr_HandMove : MonoBehaviour 
{   
    public Sprite nonClicked;
    public Sprite clicked;
    /// <summary>
    /// These four objects and the hand are moved and faded. firstRealOperator and
    /// secondRealOperator are only read for their position, click state and connection state.
    /// </summary>
    public GameObject firstOperator;
    public GameObject secondOperator;
    public GameObject firstOperatorText;
    public GameObject secondOperatorText;
    public GameObject firstRealOperator;
    public GameObject secondRealOperator;

    scr_Juiciness juiciness;
    scr_Juiciness firstOperatorJuiciness;
    scr_Juiciness firstOperatorTextJuiciness;
    scr_Juiciness secondOperatorJuiciness;
    scr_Juiciness secondOperatorTextJuiciness;

    bool start = false;
    bool stoppedAnimations = false;

    /// <summary>
    /// Offset from an operator to the hand sprite. It is added to every hand position so the hand
    /// keeps the same spot relative to the operator it drags.
    /// </summary>
    float correctureX = 1.6f; 
    float correctureY = -3.8f;

    bool moveToScreen = true;


	void Start () 
    {
        GetComponent<SpriteRenderer>().sprite = nonClicked;

        juiciness = GetComponent<scr_Juiciness>();
        firstOperatorJuiciness = firstOperator.GetComponent<scr_Juiciness>();
        firstOperatorTextJuiciness = firstOperatorText.GetComponent<scr_Juiciness>();
        secondOperatorJuiciness = secondOperator.GetComponent<scr_Juiciness>();
        secondOperatorTextJuiciness = secondOperatorText.GetComponent<scr_Juiciness>();

        StartCoroutine(wait());
	}
	
	
	void Update () 
    {
        if (start)
        {            
            // While either real operator is clicked, nothing new is queued. stopAnimate acts only
            // on the first such frame.
            if(firstRealOperator.GetComponent<scr_Operator>().isClicked() || secondRealOperator.GetComponent<scr_Operator>().isClicked())
            {                
                stopAnimate();
            }
            else
            {
                if(moveToScreen)
                {                    
                    // The slide keeps the hand's queue busy for 2 s, so the demonstration calls
                    // below do nothing until it ends.
                    move(gameObject, juiciness, 11.6f, -18.8f, 2.0f);
                    moveToScreen = false;
                }


                // On the first unclicked frame after a stop, the 1.5 s WAIT goes behind the 0.5 s
                // fade-out. Because the hand's queue is now unfinished, the calls below queue
                // nothing in this frame.
                if (stoppedAnimations)
                {
                    wait(1.5f);
                    stoppedAnimations = false;
                }

                if (!stoppedAnimations)
                {
                    if (!firstRealOperator.GetComponent<scr_Operator>().isConnected())
                    {
                        if (secondRealOperator.GetComponent<scr_Operator>().isConnected())
                        {
                            if (secondRealOperator.transform.position.x > 0.0f)
                                moveFirstOperator(-5.07f, -0.1f);
                            else
                                moveFirstOperator(5.1f, -0.1f);
                        }
                        else
                            moveFirstOperator(5.1f, -0.1f);
                    }

                    // Mirror of the first-operator choice. When both operators are unconnected
                    // both calls run this frame, but the first call has already made the hand's
                    // queue unfinished, so only the first operator is shown.
                    if (!secondRealOperator.GetComponent<scr_Operator>().isConnected())
                    {
                        if (firstRealOperator.GetComponent<scr_Operator>().isConnected())
                        {
                            if (firstRealOperator.transform.position.x < 0.0f)
                                moveSecondOperator(5.1f, -0.1f);
                            else
                                moveSecondOperator(-5.07f, -0.1f);
                        }
                        else
                            moveSecondOperator(-5.07f, -0.1f);

                    }

                    // When both are connected on the same side, the first operator is shown
                    // crossing over. For example, both at x = 3 gives a drag to (-5.07, -0.1), and
                    // both at x = -3 gives one to (5.1, 0.1). Operators on opposite sides queue
                    // nothing.
                    if (firstRealOperator.GetComponent<scr_Operator>().isConnected() && secondRealOperator.GetComponent<scr_Operator>().isConnected())
                    {
                        if ((firstRealOperator.transform.position.x > 0.0f && secondRealOperator.transform.position.x > 0.0f) || (firstRealOperator.transform.position.x < 0.0f && secondRealOperator.transform.position.x < 0.0f))
                        {
                            if (firstRealOperator.transform.position.x > 0.0f)
                            {
                                if (secondRealOperator.transform.position.x > 0.0f)
                                    moveFirstOperator(-5.07f, -0.1f);
                            }
                            else
                                moveFirstOperator(5.1f, 0.1f);
                        }
                    }
                }                        
            }
        }
	}

    /// <summary>
    /// Queues the same WAIT on all five objects so their queues stay in step. This is separate from
    /// the parameterless wait() coroutine.
    /// </summary>
    void wait(float time)
    {
        juiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, time);
        firstOperatorJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, time);
        firstOperatorTextJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, time);
        secondOperatorJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, time);
        secondOperatorTextJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, time);
    }

    /// <summary>
    /// Drops every queued step on the five objects and fades each from its current alpha, read from
    /// its SpriteRenderer or TextMesh, to 0 over 0.5 s. stoppedAnimations keeps this to once per
    /// stop.
    /// </summary>
    void stopAnimate()
    {
        if(!stoppedAnimations)
        {
            moveToScreen = false;
            
            stopOneAnimationObject(juiciness, GetComponent<SpriteRenderer>().color.a);
            stopOneAnimationObject(firstOperatorJuiciness, firstOperator.GetComponent<SpriteRenderer>().color.a);
            stopOneAnimationObject(firstOperatorTextJuiciness, firstOperatorText.GetComponent<TextMesh>().color.a);
            stopOneAnimationObject(secondOperatorJuiciness, secondOperator.GetComponent<SpriteRenderer>().color.a);
            stopOneAnimationObject(secondOperatorTextJuiciness, secondOperatorText.GetComponent<TextMesh>().color.a);

            stoppedAnimations = true;
        }
    }

    void stopOneAnimationObject(scr_Juiciness juiciness, float alpha)
    {
        // stopAllAnimations marks the running block done, so this fade replaces it on the next
        // FixedUpdate instead of waiting behind it.
        juiciness.stopAllAnimations();
        juiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, alpha, 0.0f, 0.5f);
    }

    /// <summary>
    /// X and Y share one block so they run together. Their start values are read now, at queue
    /// time, which is why the operator methods snap objects into place before queuing.
    /// </summary>
    void move(GameObject gameObject, scr_Juiciness gameObjectJuiciness, float x, float y, float duration)
    {
        System.Collections.ArrayList animationsList = new System.Collections.ArrayList();
        animationsList.Add(new EasingContainer(scr_Juiciness.TRANSLATEX, scr_Juiciness.OUTCUBIC, gameObject.transform.position.x, x, duration));
        animationsList.Add(new EasingContainer(scr_Juiciness.TRANSLATEY, scr_Juiciness.OUTCUBIC, gameObject.transform.position.y, y, duration));
        gameObjectJuiciness.addAnimations(animationsList);
    }

    /// <summary>
    /// Queues one 6 s sequence on three queues. The hand and firstOperator fade in for 1 s, move
    /// for 2 s, wait 1.5 s, fade out for 1 s, then return to the real operator in 0.5 s while
    /// invisible. The text fades in, waits 3.5 s in place of the move and wait, fades out and waits
    /// 0.5 s, so its fades stay aligned with the others.
    /// </summary>
    void moveFirstOperator(float toX, float toY)
    {
        if(juiciness.isFinished())
        {
            // Put the hand, offset by the corrections, and firstOperator on the real operator
            // before move() reads their start positions.
            transform.position = new Vector3(firstRealOperator.transform.position.x + correctureX, firstRealOperator.transform.position.y + correctureY, 0.0f );
            firstOperator.transform.position = new Vector3(firstRealOperator.transform.position.x, firstRealOperator.transform.position.y, 0.0f);

            // The sprite becomes clicked at 0.5 s, during the fade-in, and switches back at 3.5 s,
            // after the drag that runs from about 1 s to 3 s. These timers run alongside the
            // queues, not inside them.
            StartCoroutine(changeSpriteClicked());
            StartCoroutine(changeSpriteNonClicked());

            juiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, GetComponent<SpriteRenderer>().color.a, 1.0f, 1.0f);
            move(gameObject, juiciness, toX + correctureX, toY + correctureY, 2.0f);            
            juiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, 1.5f);
            juiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 1.0f);
            move(gameObject, juiciness, firstRealOperator.transform.position.x + correctureX, firstRealOperator.transform.position.y + correctureY, 0.5f);


            // The start alpha here and for the text is read from the hand's sprite, so all three
            // fade in from the same level.
            firstOperatorJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, GetComponent<SpriteRenderer>().color.a, 1.0f, 1.0f);
            move(firstOperator, firstOperatorJuiciness, toX, toY, 2.0f);            
            firstOperatorJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, 1.5f);
            firstOperatorJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 1.0f);
            move(firstOperator, firstOperatorJuiciness, firstRealOperator.transform.position.x, firstRealOperator.transform.position.y, 0.5f);

            firstOperatorTextJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, GetComponent<SpriteRenderer>().color.a, 1.0f, 1.0f);
            firstOperatorTextJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, 3.5f);
            firstOperatorTextJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 1.0f);
            firstOperatorTextJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, 0.5f);
            
        }
    }

    /// <summary>
    /// Same sequence and timings as moveFirstOperator, applied to secondOperator and its text.
    /// </summary>
    void moveSecondOperator(float toX, float toY)
    {
        if (juiciness.isFinished())
        {
            transform.position = new Vector3(secondRealOperator.transform.position.x + correctureX, secondRealOperator.transform.position.y + correctureY, 0.0f);
            secondOperator.transform.position = new Vector3(secondRealOperator.transform.position.x, secondRealOperator.transform.position.y, 0.0f);

            StartCoroutine(changeSpriteClicked());
            StartCoroutine(changeSpriteNonClicked());

            juiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, GetComponent<SpriteRenderer>().color.a, 1.0f, 1.0f);
            move(gameObject, juiciness, toX + correctureX, toY + correctureY, 2.0f);
            juiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, 1.5f);
            juiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 1.0f);
            move(gameObject, juiciness, secondRealOperator.transform.position.x + correctureX, secondRealOperator.transform.position.y + correctureY, 0.5f);


            secondOperatorJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, GetComponent<SpriteRenderer>().color.a, 1.0f, 1.0f);
            move(secondOperator, secondOperatorJuiciness, toX, toY, 2.0f);
            secondOperatorJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, 1.5f);
            secondOperatorJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 1.0f);
            move(secondOperator, secondOperatorJuiciness, secondRealOperator.transform.position.x, secondRealOperator.transform.position.y, 0.5f);

            secondOperatorTextJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, GetComponent<SpriteRenderer>().color.a, 1.0f, 1.0f);
            secondOperatorTextJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, 3.5f);
            secondOperatorTextJuiciness.addAnimation(scr_Juiciness.FADE, scr_Juiciness.OUTCUBIC, 1.0f, 0.0f, 1.0f);
            secondOperatorTextJuiciness.addAnimation(scr_Juiciness.WAIT, scr_Juiciness.NOEASE, 0.0f, 0.0f, 0.5f);
        }
    }
    IEnumerator changeSpriteClicked()
    {
        yield return new WaitForSeconds(0.5f);
        GetComponent<SpriteRenderer>().sprite = clicked;
    }

    IEnumerator changeSpriteNonClicked()
    {
        yield return new WaitForSeconds(3.5f);
        GetComponent<SpriteRenderer>().sprite = nonClicked;

    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(3.5f);
        start = true;
    }


}
