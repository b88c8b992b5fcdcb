/*
 * Base for the object that receives Button press, drag and release calls; each virtual handler
 * does nothing until a subclass overrides it.
 */
using UnityEngine;
 
public class ButtonBar : BELNODORObject
{
 
                                public virtual void ButtonDown(string buttonName, GameObject go)
                {
                }
                
                public virtual void ButtonDrag(string buttonName, GameObject go)
                {
                }
 
                public virtual void ButtonUp(string buttonName, GameObject go)
               {
               	               
                }
}
