/*
 * A draggable scalpel. On press it records its start position, sends targetFunctionOnClick to
 * targetObject and grows or swaps its look. While dragged, it follows the pointer and tests
 * collidingObject's box bounds against each active, enabled cut collider. On release it snaps
 * back. Each hit plays the sound on StuntScene's gpTools[1], disables that collider and makes its
 * mesh visible. The third hit starts MoveScalpelOut, which clears the pointers, shows the finished
 * cut and advances the scene's tool. A hit does not lock dragging. A non-zero delayTime schedules
 * CallTargetFunction to send targetFunction to targetObject.
 */
using UnityEngine;
using System.Collections;
[RequireComponent (typeof (BoxCollider))]
[RequireComponent (typeof(AudioSource))]
public class StuntScalpelDMC : MonoBehaviour  {

 
 public StuntScene StuntScene_Objects;
 
 private Vector3 screenPoint;
 private Vector3 offset;
 private Quaternion startRotation;
 
  //Public variables
    public GameObject[] collisionObjects;
   public GameObject collidingObject;
   public GameObject targetObject;
   public string targetFunction;
   public string targetFunctionOnClick;
   public AudioClip Pressing;
   
    public float XPos_moveOnActive;
    public float rotationDegree_OnClick;
	public float delayTime;
	public float time;
 
	public bool isDragging;
	public bool rotateFlag;
  public bool sizeFlag;
	public bool changeToolFlag;
  
  
//Private Variables
  private Vector3 startPosition;
  /// <summary>
  /// Number of cut colliders hit so far; the exit starts when it reaches 3.
  /// </summary>
  private int scalpelCuts = 0;
	void Start ()
	{
   
   // The AddComponent fallback covers an object with no AudioSource; playOnAwake is turned off so
   // the Pressing clip sounds only on a press.
   if(this.gameObject.GetComponent<AudioSource>() == null)
   {
    this.gameObject.AddComponent<AudioSource>();
   }
   
   this.gameObject.GetComponent<AudioSource>().playOnAwake = false;
   this.gameObject.GetComponent<AudioSource>().clip = Pressing;
   
   startRotation = this.gameObject.transform.localRotation;
   
   // Slides the tool in to x XPos_moveOnActive over 1 s, keeping its current y.
   iTween.MoveTo(this.gameObject, iTween.Hash("x",XPos_moveOnActive,"y",this.gameObject.transform.position.y, "time",1.0f, "easeType",iTween.EaseType.linear ));
   
   
   
  }
		
 		
        
        /// <summary>
        /// Unlike the drag and release handlers, pressing is not gated by isDragging.
        /// </summary>
        void OnMouseDown () { 
   
   
                  this.gameObject.GetComponent<AudioSource>().Play();
                  
                startPosition = this.gameObject.transform.position;
                // With SendMessage's default options, Unity reports an error if no component on
                // targetObject has a method by this name.
                targetObject.SendMessage(targetFunctionOnClick);
     
    screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
    // The offset keeps the grabbed point under the pointer while dragging.
    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

    
				
    
				
				
				// Pausing any ScaleTo tween keeps it from overwriting the press scale; OnMouseUp
				// resumes it.
				iTween.Pause(this.gameObject,"ScaleTo");
				
				if(changeToolFlag)
				{
					
					this.gameObject.GetComponent<MeshRenderer>().enabled = false;
					this.gameObject.transform.GetChild(0).gameObject.SetActive(true);
				}
				else
					{
						this.gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
					}
				
				if(rotateFlag)
			{
				iTween.RotateTo(this.gameObject, iTween.Hash("x",this.gameObject.transform.localRotation.eulerAngles.x,"y",this.gameObject.transform.localRotation.eulerAngles.y,"z",rotationDegree_OnClick, "time",time, "easeType",iTween.EaseType.linear ));
			}
		
				
		}
        
        void OnMouseUp (){
			
			if (isDragging)
				return;
			
			iTween.Resume(this.gameObject,"ScaleTo");
			
			// Returns to the position recorded on the last press, with scale 1 and the rotation
			// taken in Start.
			this.gameObject.transform.position = startPosition;
			
		 this.gameObject.transform.localScale = new Vector3(1f, 1f);
			
			this.gameObject.transform.rotation = startRotation;
			
		
			
		
        }
        
         void OnMouseDrag(){
			if (isDragging)
				return;
				 
    Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
    Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
    transform.position = curPosition;
			         
			          for(int i=0;i<=collisionObjects.Length-1;i++)
          {
           if(collidingObject != null)
           {
             
            
            if( collisionObjects[i].activeSelf)
            {
             if(collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled)
             {
    
             if(collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
             {
              
              StuntScene_Objects.gpTools[1].GetComponent<AudioSource>().Play();
              // Disabling the collider makes each cut count once, and enabling its mesh leaves the
              // cut visible.
              collisionObjects[i].GetComponent<BoxCollider>().enabled = false;
              collisionObjects[i].GetComponent<MeshRenderer>().enabled = true;
             	
              
              scalpelCuts ++;
              // Three cuts, left, right and center, end the step; only the third starts the exit.
              if(scalpelCuts ==3)
              {
               
               StartCoroutine(MoveScalpelOut());
                
              }
              // A zero delayTime moves on to the next collider without scheduling anything; with
              // 0.5, CallTargetFunction runs half a second after the hit.
              if(delayTime == 0)
              {
              continue;
              }
            this.Invoke("CallTargetFunction",delayTime);
              
             }
             }
             
            }
           }
          }
		
		
    }

		public void CallTargetFunction()
			{
				
			 // Clears the 1.2 press scale, then sends targetFunction to targetObject, with the
			 // same receiver rule as the press message.
			 this.gameObject.transform.localScale = new Vector3(1f, 1f);
				targetObject.SendMessage(targetFunction);
			}
			
			/// <summary>
			/// One second after the third cut it locks input, sends the tool off screen, hides the
			/// wound and cut pointers and shows the finished cut. At 2.1 s the scene shows its next
			/// tool.
			/// </summary>
			IEnumerator MoveScalpelOut()
			{
				yield return new WaitForSeconds(1.0f);
				
				
				// With isDragging set, drag and release no longer move the tool while moveTo takes
				// it away.
				isDragging = true;
		
		this.gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
  this.gameObject.GetComponent<moveTo>().enabled = true;
  StuntScene_Objects.woundPointers.SetActive(false);
  StuntScene_Objects.cutComplete.SetActive(true);
 StuntScene_Objects.scalpelCuts.SetActive(false);
  yield return new WaitForSeconds(1.1f);
  StuntScene_Objects.callShowNextTool();
  
			}
	}
