/*
 * Shows a non-negative whole number on this object's child sprite renderers, one digit sprite per
 * renderer. Setting Value stores the number and plays an animation, and Fresh redraws the digits;
 * if playing the animation throws, Fresh is called at once instead.
 */
using System;
using UnityEngine;
public class PixelCounter : MonoBehaviour
{
    SpriteRenderer[] digits;
    /// <summary>
    /// Static, so all counters share one set of ten digit sprites, indexed by digit value, and each
    /// Start reloads it.
    /// </summary>
    static Sprite[] numbers;
    int lastValue;
    int value;

    private void Start()
    {
        digits = GetComponentsInChildren<SpriteRenderer>();

        numbers = new Sprite[10];
        for(int i = 0; i < numbers.Length; i++)
            numbers[i] = Resources.Load<Sprite>("clock" + i);

        this.Fresh();
    }

    public int Value
    {
        get{return value;}

        set {
            if (this.value != (value > 0? value: -value))
            {
                bool countUp = value > this.value;

                lastValue = this.value;
                this.value = value > 0? value: 0;

                try
                {
                    if (countUp)
                        GetComponent<Animation>().Play("CountDown");
                    else
                        GetComponent<Animation>().Play("CountUp");
                    }
                    catch (Exception)
                    {
                        this.Fresh();
                    }
            }
        }
    }

    public void Fresh()
    {
        if (digits != null)
            for(int i = 0; i < digits.Length; i++)
            {
                // Renderers are filled from the right. For 305 on three renderers, i=0 puts 5 on
                // the last one, i=1 puts 0 in the middle and i=2 puts 3 on the first; digits
                // beyond the renderer count are dropped.
                int digit = this.value/Pow(10, i) % 10;
                digits[digits.Length - i - 1].sprite = numbers[digit];
            }
        else
            value = lastValue;
    }

    int Pow(int a, int b)
    {
        int n = 1;
        for(int i = 0; i < b; i++)
            n *= a;

        return n;
    }
}
