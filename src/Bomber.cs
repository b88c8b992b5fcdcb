/*
 * Suicide unit that walks toward the other side and sets its own HP to 0 once a target is in range
 * or a FROM_STRING hit lands. Explonde hits every person on both sides and the wizard inside a
 * small blast circle ahead of it.
 */
using UnityEngine;

public class Bomber : Person {

    public override void ChangeState()
    {
        Person p;
        if (enemy)
        {
            p = FindFriendInRange(false, false);
            bool wizardInRange = IsWisardInRange(false);
            // Only enemy bombers react to the wizard; friendly bombers react only to enemies.
            actualHP = (wizardInRange || p != null) ? 0 : actualHP;
        }
        else
        {
            p = FindEnemyInRange(false);
            actualHP = (p == null) ? actualHP : 0;
        }

        // The bomber keeps walking in its side's direction on every state change.
        Direction = enemy;
        walk = true;
    }

    protected override void Move(double seconds)
    {   

        // Floating bombers ignore the mud slowdown.
        float speedMult = ability.floating != 0 ? 1 : Mud.slower;
        Position -= (float)(seconds * speedMult * GamePlace.PixelToLength(ability.instanceSpeed) )
            * (Direction ? 1 : -1);

        // Leaving the field past -1 or 4 removes the bomber.
        if (Position < -1 || Position > 4)
            Destroy();
    }

    public override float Atacked(int type, float value)
    {

        float v = base.Atacked(type, value);
        if (type == FROM_STRING)
            actualHP = 0;
        return v;
    }

    public void Explonde() {
        

        foreach (Person p in GamePlace.enemies.GetComponentsInChildren<Person>())
            ExpPerson(p); 
        foreach (Person p in GamePlace.friends.GetComponentsInChildren<Person>())
            ExpPerson(p);
        // A null person stands for the wizard in ExpPerson.
        ExpPerson(null);


    }

    private void ExpPerson(Person p)
    {
        if (p != null)
        {
            // The blast centre is 0.13 ahead of the bomber on its side's side, with radius 0.25.
            // Example: an enemy at 2 with the wizard at 2.3 gives centre 2.13 and d 0.17, which is
            // a hit.
            float d = Mathf.Abs(p.Distance(Position + 0.13f * (enemy ? 1 : -1)));
            if (d < 0.25)
                p.Atacked(FROM_STRING, this.ability.strength / ability.atackInSeconds, this);
        }
        else {
            float d = Mathf.Abs(Wizard.Position - (Position + 0.13f * (enemy ? 1 : -1)));
            if (d < 0.25)
                Wizard.Atacked(FROM_STRING, this.ability.strength / ability.atackInSeconds, this);
        }
    }
}
