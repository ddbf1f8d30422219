/*
 * A draggable cream tool. On press it records its start position, sends targetFunctionOnClick to
 * targetObject and grows or swaps its look. While dragged, it follows the pointer and tests
 * collidingObject's box bounds against each active, enabled collider in collisionObjects. On
 * release it snaps back. A hit locks input through isDragging, parks the tool beside that stain,
 * shows StuntScene's Drop and the matching Stains entry's first child, and schedules
 * CallTargetFunction 2.2 s later to unlock and reset. After the fourth hit, MoveCreamOut sends the
 * tool off screen and advances the scene's tool. collisionObjects and Stains are matched by index.
 */
using UnityEngine;
using System.Collections;
/// <summary>
/// RequireComponent makes Unity add a BoxCollider and AudioSource with this component; the collider
/// is what lets the OnMouse handlers fire.
/// </summary>
[RequireComponent (typeof (BoxCollider))]
[RequireComponent (typeof(AudioSource))]

public class StainsCreamDMC : MonoBehaviour  {

 
 public StuntScene StuntScene_Objects;
 
 private Vector3 screenPoint;
 private Vector3 offset;
 /// <summary>
 /// Taken in Start and written back on release and reset, so the rotation from a press does not
 /// persist.
 /// </summary>
 private Quaternion startRotation;
 
  //Public variables
  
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
	/// BumpsCount counts stains hit; woundNumber keeps the index of the last one, so
	/// CallTargetFunction can find it after the delay.
	/// </summary>
	private int BumpsCount = 0;
 private int woundNumber = 0;
 
	public GameObject[] collisionObjects;
	public GameObject[] Stains;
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
		
 		
        
        void OnMouseDown () { 
   
   
			// While a hit is being handled, presses are ignored so the parked tool stays where it
			// is.
			if (isDragging)
				return;
                  this.gameObject.GetComponent<AudioSource>().Play();
                  
                startPosition = this.gameObject.transform.position;
                targetObject.SendMessage(targetFunctionOnClick);
     
    screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
    // The offset keeps the grabbed point under the pointer during the drag instead of snapping the
    // tool's centre to it.
    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

    
				
    
				
				
				// Pausing any ScaleTo tween stops it from overwriting the fixed press scale;
				// OnMouseUp and CallTargetFunction resume it.
				iTween.Pause(this.gameObject,"ScaleTo");
				
				// With changeToolFlag, the mesh is hidden and the first child is shown instead of
				// enlarging the tool to 1.2.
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
				// Rotates to z rotationDegree_OnClick over time seconds, keeping the current x and
				// y angles.
				iTween.RotateTo(this.gameObject, iTween.Hash("x",this.gameObject.transform.localRotation.eulerAngles.x,"y",this.gameObject.transform.localRotation.eulerAngles.y,"z",rotationDegree_OnClick, "time",time, "easeType",iTween.EaseType.linear ));
			}
				
		}
        
        void OnMouseUp (){
			
			if (isDragging)
				return;
			
			iTween.Resume(this.gameObject,"ScaleTo");
			
			// Returns to the position recorded on the last press.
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
           // With collidingObject unset, no collider is tested and the drag only moves the tool.
           if(collidingObject != null)
           {
             
            
            if( collisionObjects[i].activeSelf)
            {
             if(collisionObjects[i].GetComponent<BoxCollider>() != null && collisionObjects[i].GetComponent<BoxCollider>().enabled)
             {
    
             if(collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
             {
              
              Debug.Log("colliding"+i);
						  woundNumber = i;		
						  isDragging = true;
						  // Parks the tool 1.12 right of and 1.6 above the stain; for a stain at
						  // (0, 0, 0) it goes to (1.12, 1.6, 0).
						  this.gameObject.transform.localPosition = new Vector3(collisionObjects[i].transform.position.x+1.12f,collisionObjects[i].transform.position.y+1.6f,collisionObjects[i].transform.position.z);
						  this.gameObject.transform.localRotation = Quaternion.Euler(0f,0f,0f);
              // Disabling the collider and hiding the object makes each stain count once toward
              // BumpsCount.
              collisionObjects[i].GetComponent<BoxCollider>().enabled = false;
              collisionObjects[i].SetActive(false);
              StuntScene_Objects.Drop.SetActive(true);
              
              BumpsCount ++;
              
              Stains[i].transform.GetChild(0).gameObject.SetActive(true);
              
            
              
						  this.Invoke("CallTargetFunction",2.2f);
              // On the fourth hit, MoveCreamOut waits 3 s, so the 2.2 s reset for that hit runs
              // before the tool leaves.
              if(BumpsCount >=4)
              {
               StartCoroutine(MoveCreamOut());
              }
             }
             }
             
            }
           }
          }
		
		
    }

		/// <summary>
		/// Runs 2.2 s after a hit; it clears the lock, hides the drop and returns the tool to where
		/// the drag started, as a release would.
		/// </summary>
		public void CallTargetFunction()
			{
				isDragging = false;
        
       StuntScene_Objects.Drop.SetActive(false);
				iTween.Resume(this.gameObject,"ScaleTo");
				this.gameObject.transform.position = startPosition;
				this.gameObject.transform.localScale = new Vector3(1f, 1f);
				this.gameObject.transform.rotation = startRotation;
        
		
				// Starts ScaleUpDown on the stain picked by woundNumber, the one hit 2.2 s
				// earlier.
				Stains[woundNumber].GetComponent<ScaleUpDown>().enabled = true;
			}
			/// <summary>
			/// After 3 s it locks input again, then sends the tool off screen through moveTo. 1.1 s
			/// later, 4.1 s after the last hit, the scene shows its next tool.
			/// </summary>
			IEnumerator MoveCreamOut()
{
  yield return new WaitForSeconds(3.0f);
  
  
  // Setting isDragging again after the reset cleared it keeps the drag and release handlers from
  // moving the tool while it leaves.
  isDragging = true;
		
		this.gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
  this.gameObject.GetComponent<moveTo>().enabled = true;
  
  
  yield return new WaitForSeconds(1.1f);
  StuntScene_Objects.callShowNextTool();
  
  
}
}
