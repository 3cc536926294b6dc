/*
 * Keeps the number shown on one dot and lets operators change it and be undone in last-in,
 * first-out order. Attaching an operator pushes the old value and the operator, applies the
 * operation, rounds the result and refreshes the text; detaching pops both to restore the previous
 * number. The dot tells the object named obj_LevelControler whenever its value becomes or stops
 * being zero. A separate label stack keeps a running labelSum that can be raised and rolled back
 * in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

/**
 * This script holds methods and fields for a single dot control logic.
 * It includes of
 * the stack of values, that were before this value
 * the stack of operators, that are attached to the value (these are operators that affect this dot and nothing else) in except
 * the count of attached operators
 * label sum, which is responsible for moving the dot alone y axis.
 * the stack of labels.
 * 
 * The position of the dot in the array
 * 
 * the value. Should not be in this script because it is responcible for logic, not graphics.
 * dotNumber text
 */
public class scr_Dot : MonoBehaviour
{
    public Double value;
    public TextMesh dotText;
    private scr_Juiciness dotTextJuiciness;
    
    private GameObject levelControler;
    /// <summary>
    /// True while this dot is counted as a zero by the level controller; it keeps each dot from
    /// being added or subtracted twice.
    /// </summary>
    private bool isZero;

    private Stack valuesStack;
    private Stack attachedOpratorsStack;
    private int attachedOperatorsStackSize;
    private int labelSum;
    private Stack labelStack;

    //position in dotArray[][]
    private int positionInDotArrayX;
    private int positionInDotArrayY;

    /// <summary>
    /// Last value the text was animated for; animateOnValueChange compares against it.
    /// </summary>
    private double prewiousValue;
    // Use this for initialization
    void Start()
    {
        dotTextJuiciness = dotText.GetComponent<scr_Juiciness>();
        instanciateStacks();
        // GameObject.Find returns null when no object has that name, so a dot that starts at 0
        // needs obj_LevelControler in the scene.
        instanciateZeroDot();
        dotText.text = value.ToString();
        prewiousValue = value;
        attachedOperatorsStackSize = 0;
        labelSum = 0;
        startAnimation(); 
    }
    

    public void setPositionInArray(int x, int y)
    {
        positionInDotArrayX = x;
        positionInDotArrayY = y;
    }

    public int getPositionInDotArrayX()
    {
        return positionInDotArrayX;
    }

    public int getPositionInDotArrayY()
    {
        return positionInDotArrayY;
    }

    private void startAnimation()
    {
        // The delay grows with x and y, staggering the entrance along the diagonal: a dot at (-15,
        // -15) passes 0.6 as the last argument and one at (5, 5) passes 1.0.
        float delay = (transform.position.x + 15) / 50 + (transform.position.y + 15) / 50;
        this.GetComponent<scr_Juiciness>().addAnimation(scr_Juiciness.DONTSHOWBYSCALE, scr_Juiciness.OUTBACKCUBIC, 0, 1, delay + 0.6f);
        this.GetComponent<scr_Juiciness>().addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTBACKCUBIC, 0f, 1, 1);
    }

    private void instanciateStacks()
    {
        attachedOpratorsStack = new Stack();
        valuesStack = new Stack();
        labelStack = new Stack();
    }

    private void instanciateZeroDot()
    {
        levelControler = GameObject.Find("obj_LevelControler");
        if (value == 0)
        {
            isZero = true;
            levelControler.GetComponent<scr_LevelControler>().addZero();
        }
        else
        {
            isZero = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    public double getValue()
    {
        return value;
    }

    public int getLabelSum()
    {
        return labelSum;
    }

    public void addLabel(int label)
    {
        // Only the difference from the current sum is pushed, so labelSum always ends equal to the
        // last label given. Example: from 0, addLabel(3) pushes 3 and addLabel(5) pushes 2;
        // removeLastLabel then pops 2 and the sum returns to 3.
        int newLabel = label - labelSum;
        labelStack.Push(newLabel);
        labelSum += newLabel;
    }

    public void removeLastLabel()
    {
        // Stack.Pop throws InvalidOperationException on an empty stack, so calls must not
        // outnumber addLabel calls.
        int newLabel = (int)labelStack.Pop();
        labelSum -= newLabel;
    }

    private void controlZero()
    {
        if (value == 0)
        {
            if (!isZero)
            {
                levelControler.GetComponent<scr_LevelControler>().addZero();
                isZero = true;
            }
        }
        if (value != 0)
        {
            if (isZero)
            {
                levelControler.GetComponent<scr_LevelControler>().subtractZero();
                isZero = false;
            }
        }
    }

    private void changeValue(GameObject gameObject)
    {
        scr_Operator.Operations operation = gameObject.GetComponent<scr_Operator>().getOperation();
        int operatorValue = gameObject.GetComponent<scr_Operator>().getValue();


        // The old value is pushed before any case runs, including a root that leaves the value
        // unchanged, so each attach leaves exactly one entry for unconnect to pop.
        valuesStack.Push(value);
        switch (operation)
        {
            case scr_Operator.Operations.Add:
                value = value + operatorValue;
                break;
            case scr_Operator.Operations.Subtract:
                value = value - operatorValue;
                break;
            case scr_Operator.Operations.Multiply:
                value = value * operatorValue;
                break;
            case scr_Operator.Operations.Divide:
                // Doubles do not throw on a zero divisor: 5 / 0 gives positive infinity, which
                // connect shows as the >10⁹ label.
                value = value / operatorValue;
                break;
            case scr_Operator.Operations.Power:
                value = System.Math.Pow(value, operatorValue);
                break;
            case scr_Operator.Operations.Root:
                // Positive values take the real root. For zero or negatives only a positive odd
                // root applies, by negating the root of the absolute value, e.g. -8 with 3 gives
                // -2; otherwise the value stays as it was, since the remainder of an even or
                // negative operator is not 1.
                if (value > 0)
                {
                    value = System.Math.Pow(value, 1 / (double)operatorValue);
                } else
                {
                    if (operatorValue % 2 == 1)
                    {
                        value = -System.Math.Pow(-value, 1 / (double)operatorValue);
                    }
                }
                break;
            case scr_Operator.Operations.Modulo:
                value = value % operatorValue;
                break;
        }
        // Math.Round to 0 digits uses banker's rounding by default: 7 / 2 = 3.5 becomes 4, but 5 /
        // 2 = 2.5 becomes 2.
        value = System.Math.Round(value, 0);
    }

    /// <summary>
    /// Each attach adds one entry to both the value and operator stacks, which deattachOperator
    /// removes together.
    /// </summary>
    public void attachOperator(GameObject gameObject)
    {
        connect(gameObject);
        attachedOpratorsStack.Push(gameObject);
        attachedOperatorsStackSize++;
    }

    private void connect(GameObject gameObject)
    {
        changeValue(gameObject);
        animateOnValueChange();
        controlZero();
        // Values outside the int range are shown as fixed labels instead of the full number;
        // unconnect applies the same rule.
        if (value > Int32.MaxValue)
        {
            dotText.text = ">10⁹";
        }
        else if (value < Int32.MinValue)
        {
            dotText.text = "<(-10⁹)";
        }
        else
        {
            dotText.text = value.ToString();
        }
    }

    private void animateOnValueChange()
    {
        // Animation runs only when the number actually changes, so adding 0 or multiplying by 1
        // leaves the text still.
        if (prewiousValue != value)
        {
            dotTextJuiciness.stopAllAnimations();
            dotTextJuiciness.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, dotText.transform.localScale.x, 0.6f, 0.2f);
            dotTextJuiciness.addAnimation(scr_Juiciness.ZOOMIN, scr_Juiciness.OUTCUBIC, 0.6f, 0.5f, 0.2f);
            prewiousValue = value;
        }
    }

    public bool isUpperOperator(GameObject gameObject)
    {
        // Peek throws InvalidOperationException when nothing is attached. Instance IDs are
        // compared, so true means the given object is the most recently attached operator.
        GameObject peekedObject = (GameObject)attachedOpratorsStack.Peek();
        if (gameObject.GetInstanceID() == peekedObject.GetInstanceID())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Restores the value pushed by the latest attach and drops the top operator without checking
    /// which one it is; isUpperOperator tells whether a given operator is that top one.
    /// </summary>
    public void deattachOperator()
    {
        unconnect();
        animateOnValueChange();
        attachedOpratorsStack.Pop();
        attachedOperatorsStackSize--;
    }

    private void unconnect()
    {
        // Setting the value here, before animateOnValueChange runs in deattachOperator, makes the
        // animation compare the restored value with the last one shown.
        value = (double)valuesStack.Pop();
        controlZero();
        if (value > Int32.MaxValue)
        {
            dotText.text = ">10⁹";
        }
        else if (value < Int32.MinValue)
        {
            dotText.text = "<(-10⁹)";
        }
        else
        {
            dotText.text = value.ToString();
        }
    }
}
