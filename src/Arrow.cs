/*
 * Flies an arrow along a ballistic arc from a start point to an end point, then sticks it into
 * whatever it hits. NewArrow clones the prefab, stores damage, endpoints, peak height and archer,
 * then calls Set, which scales coordinates by r and solves for launch speeds so the arc peaks at
 * maxY and lands at the end point. Each Fresh derives position and rotation from age, checks the
 * opposing side's persons and then the wizard for a hit, and applies damage once. After a hit the
 * arrow follows the struck person, or waits, until that target dies and it destroys itself.
 */
using UnityEngine;

public class Arrow : Effect
{
    private Person archer;
    private float value;
    Vector2 beginPosition;
    Vector2 endPosition;
    float maxY;
    float r;
    float g;
    float beginY;
    float endY;
    float beginX;
    float endX;
    float elevation;
    float length;
    float vY0;
    float tElev;
    float tDescent;
    float tTarget;
    float vX0;
    Person target;
    Vector3 posToTarget;
    bool dirTarget;
    bool inTarget;


    /// <summary>
    /// A height of 0 or below means no fixed peak, and Set then picks one at random.
    /// </summary>
    public static void NewArrow(Vector2 begin, Vector2 end, float damage, float height, Person archer) //height must be <0.. old 2.4f
    {
        GameObject newArrow = GamePlace.NewPrefabInstance(GameObject.Find("Arrow"));
        newArrow.transform.parent = effects.transform;
        newArrow.transform.localScale = new Vector3(1, 1, 1);
        newArrow.transform.localPosition = new Vector3(begin.x, begin.y, 0);
        newArrow.GetComponent<Arrow>().value = damage;
        newArrow.GetComponent<Arrow>().beginPosition = begin;
        newArrow.GetComponent<Arrow>().endPosition = end;
        newArrow.GetComponent<Arrow>().archer = archer;
        newArrow.GetComponent<Arrow>().maxY = height;
        newArrow.GetComponent<Arrow>().Set();
    }

    public static void NewArrow(Vector2 begin, Vector2 end, float damage, Person archer)
    {
        // Passing -1 makes Set choose a random peak height.
        NewArrow(begin, end, damage, -1,archer);
    }

    /// <summary>
    /// Solves the arc in scaled units with g = 25. Example: beginY 0, maxY 2, endY 0 and length 4
    /// give elevation 2, vY0 = sqrt(100) = 10, tElev 0.4, tDescent 0.4, tTarget 0.8 and vX0 = 5.
    /// </summary>
    void Set()
    {
        r = 6;
        g = 25;

        beginY = beginPosition.y * r;
        endY = endPosition.y * r;
        beginX = beginPosition.x * r;
        endX = endPosition.x * r;
        // Length is positive when the arrow flies toward smaller x. Because Fresh uses X = beginX
        // - vX0*t, the sign covers both directions.
        length = beginX - endX;

        if (maxY <= 0) //neni nastaveno
        {
            // The random peak is between 2 and 2.5 but no higher than the horizontal distance. It
            // is then raised to at least 0.1 above the start and not below the end, which keeps
            // both square roots non-negative.
            maxY = Mathf.Min(Mathf.Abs(length), UnityEngine.Random.Range(2f, 2.5f));
            maxY = Mathf.Max(beginY + 0.1f, maxY);
            maxY = Mathf.Max(endY, maxY);
        }

        elevation = maxY - beginY;
        // Uses v^2 = 2*g*h for the rise from beginY to maxY.
        vY0 = Mathf.Sqrt(elevation * g * 2);              //vertikalni rychlost
        tElev = vY0 / g;
        tDescent = Mathf.Sqrt((maxY - endY) * g * 2) / g;
        tTarget = tElev + tDescent;
        // Spreads the horizontal distance over the total flight time, so X reaches endX exactly
        // when Y is back at endY.
        vX0 = length / tTarget;                               //horizontalni rychlost
        target = null;
        inTarget = false;
        alive = true;
    }
    protected override void Fresh()
    {
        if (!inTarget)
        {
            float t = (float)age.TotalSeconds;

            float vY = vY0 - g * t;                                   //aktualni rychlost
            // This is vY0*t - g*t^2/2, with vY0 computed again from elevation.
            float Y = beginY + (Mathf.Sqrt(elevation * g * 2) * t - t * t * g / 2);   //aktualni vyska
            float X = beginX - vX0 * t;                               //aktdualni vzdalenost

            // Atan of vX0/vY gives a value in (-90, 90). Negative results are shifted by 180, so
            // the angle keeps turning past vertical as the arrow starts to fall.
            float arctan = Mathf.Rad2Deg * Mathf.Atan((vX0 / vY));        //uhel

            arctan = arctan > 0 ? arctan : 180 + arctan;
                                                             // 45-(-135)se da vsude udelat pres souseda.. cislo y je na tom prumer.. y...=0 => 45D   y..< 0 =>  -135D
            arctan -= 45;
            // Flights toward larger x are turned a further 180 degrees.
            arctan = endX > beginX ? arctan + 180 : arctan;

            Quaternion rotation = Quaternion.AngleAxis(arctan, new Vector3(0, 0, 1));
            transform.localRotation = rotation;

            transform.localPosition = new Vector3(X / r, Y / r, transform.localPosition.z);

            // Scaled height 0 is the ground. The arrow sticks there with no target.
            if (Y <= 0)
            {
                inTarget = true;
                dirTarget = false;
                GetComponent<Animator>().SetTrigger("in");
                Y = 0;
                GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("arrowin", typeof(Sprite)).asset as Sprite;
            }

            // Sets the position again, this time with Y clamped to 0 after a ground hit.
            transform.localPosition = new Vector3(X / r, Y / r, transform.localPosition.z);

            // Arrows from an Enemy archer test the friend list; all other arrows test the enemy
            // list.
            Person[] enemies = this.archer.Enemy ? friendList : enemyList;
            foreach (Person enemy in enemies)
            {
                // Hit only when inside the body horizontally and between the target's floating
                // offset and nose height; dead targets are skipped.
                if (enemy.Distance(X / r) == 0 && GamePlace.PixelToLength(enemy.ability.noseHeight) > Y / r
                    && GamePlace.PixelToLength(enemy.ability.floating) < Y / r && enemy.State != Person.DEATH)
                {
                    target = enemy;
                    inTarget = true;
                    // Keeps the offset to the victim so the else branch can carry the arrow along
                    // with it.
                    posToTarget = enemy.transform.position - transform.position;
                    dirTarget = enemy.Direction;

                    GetComponent<Animator>().SetTrigger("in");
                    GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("arrowin", typeof(Sprite)).asset as Sprite;

                    enemy.Atacked(Person.NORMALATACK, value, this.archer);
                    // Only the first matching person in the list is hit.
                    break;
                    //target hit
                }
            }
            // A target of null means no person was hit this frame. An enemy arrow whose x has
            // passed the wizard's position then hits a living wizard.
            if(target==null && this.archer.Enemy && X / r < GamePlace.PixelToLength(Wizard.PositionInPixel) && Wizard.ActualHP > 0)
            {
                //hit into a wizard
                inTarget = true;
                dirTarget = false;
                GetComponent<Animator>().SetTrigger("in");
                // Reparenting to the wizard makes the stuck arrow move with him.
                transform.parent = wizard.transform;
                GetComponent<SpriteRenderer>().sprite = Resources.LoadAsync("arrowin", typeof(Sprite)).asset as Sprite;
                Wizard.Atacked(Person.NORMALATACK, value, this.archer);
            }
        }
        else
        {
            if(target != null)
            {
                if(target.State == Person.DEATH)
                {
                    Determinate();
                }
                else
                {
                    // If the target has turned since the hit, the arrow is shifted by five times
                    // the target's width, in a direction set by the facing at hit time. This
                    // mirrors the arrow onto the other side of the body.
                    Vector3 newShift = dirTarget==target.Direction?new Vector3(0,0,0):
                        (dirTarget?new Vector3(-GamePlace.PixelToLength(target.ability.width)*5,0,0):
                        new Vector3(GamePlace.PixelToLength(target.ability.width) * 5, 0, 0));

                    transform.position = target.transform.position - posToTarget + newShift;
                    // Flips the y scale whenever the target's facing differs from the facing at
                    // the hit.
                    transform.localScale = new Vector3(1, dirTarget == target.Direction ? 1 : -1, 1);

                }
            }
            else
            {
                // Arrows stuck in the ground also reach this branch with a null target. They stay
                // until the wizard's HP drops to 0 or below.
                if(Wizard.ActualHP<=0)
                {
                    Determinate();
                }
            }
        }
    }
}
