/*
 * Relays mouse input on a clickable GameObject to a ButtonBar and shows a highlight sprite while
 * the pointer hovers. Start hides the highlight through Fresh. If no bar was assigned in the
 * inspector, Start then searches for one with getButtonBar. Press, drag and release each call the
 * matching ButtonBar method with the GameObject's name and the GameObject itself, so one bar can
 * serve many buttons. PlayEffect plays the particle systems under the button and the AudioSource
 * on the object named UpgradeSound.
 */
using UnityEngine;

public class Button : MonoBehaviour
{
               /// <summary>
               /// Highlight sprite; may be null, so Fresh, OnMouseEnter and OnMouseExit check it
               /// before use.
               /// </summary>
               public SpriteRenderer selected;
               public  ButtonBar buttonBar;
               public bool selectable = true;
               
                // Use this for initialization
                void Start()
                {
                               Fresh();
                               if (buttonBar == null)
                               {
                                                // The search starts at the parent, so a ButtonBar on
                                                // this button's own GameObject is not found here.
                                                buttonBar = getButtonBar(transform.parent);
                               }
                }
 
                public void Fresh()
                {
                               if (selected != null)
                               {
                                                selected.enabled = false;
                               }
                }
 
                void OnMouseEnter()
                {
                               if (selected != null && selectable && Application.platform != RuntimePlatform.Android)
                               {
                                                selected.enabled = true;
                               }
                }
 
                void OnMouseExit()
                {
                               // Exit ignores selectable, so a highlight turned on before
                               // selectable went false is still turned off; on Android neither
                               // hover handler changes the sprite.
                               if (selected != null  && Application.platform != RuntimePlatform.Android)
                               {
                                                selected.enabled = false;
                               }
                }
 
                void OnMouseDown()
                {
                                buttonBar.ButtonDown(this.gameObject.name, this.gameObject);
                }
                
                void OnMouseDrag() {
                                buttonBar.ButtonDrag(this.gameObject.name, this.gameObject);
                }
                 
                void OnMouseUp()
                {
                               // Any exception from ButtonUp, including one from a null buttonBar,
                               // is caught and discarded, so a release never propagates an error;
                               // press and drag have no such guard.
                               try {
                                buttonBar.ButtonUp(this.gameObject.name, this.gameObject);
            } catch (System.Exception) {
                
            }
                }
 public void PlayEffect(){
 	foreach(ParticleSystem ps in transform.GetComponentsInChildren<ParticleSystem>()){
 		ps.Play();
 	}
 	GameObject sound = GameObject.Find("UpgradeSound");
 	sound.GetComponent<AudioSource>().Play();
 }
               
               public  ButtonBar getButtonBar(Transform parent, int i = 0)
                {
                                // i counts the parents already walked; the walk gives null past
                                // five of them or at the top of the hierarchy.
                                try
                                {
                                                // If this line throws, as it does when parent is
                                                // null, control goes to the catch, which climbs one
                                                // parent level.
                                                parent.gameObject.GetComponent<ButtonBar>().ToString();
                                                return parent.gameObject.GetComponent<ButtonBar>();
                                }
                                catch (System.Exception)
                                {
                                                i++;
                                                // Example: with no ButtonBar found, levels are tried
                                                // with i from 0 to 5; the sixth failure makes i 6
                                                // and returns null.
                                                if (i <= 5 && parent != null)
                                                {
                                                               return getButtonBar(parent.parent, i);
                                                }
                                                else
                                                {
                                                               Debug.Log("No ButtonBar");
                                                               return null;
                                                }
                                }
                }
}
