using UnityEngine;

/// <summary>
/// Flips between this object's mesh and afterObject's mesh every 0.5 seconds while enabled.
/// Disabling sets the stop flag and cancels the next scheduled call, so the loop ends.
/// </summary>
public class ImageChanging : MonoBehaviour {

    public GameObject afterObject;
    bool StopChangingImage = false;
    
    void Start ()
    {
    }

    public void ChangeImage()
    {
        if (!StopChangingImage)
        {
            if (gameObject.GetComponent<MeshRenderer>().enabled)
            {
                gameObject.GetComponent<MeshRenderer>().enabled = false;
                afterObject.GetComponent<MeshRenderer>().enabled = true;
                Invoke("ChangeImage", 0.5f);
            }
            else
            {
                gameObject.GetComponent<MeshRenderer>().enabled = true;
                afterObject.GetComponent<MeshRenderer>().enabled = false;
                Invoke("ChangeImage", 0.5f);
            }
        }
    }
    void OnEnable()
    {
        StopChangingImage = false;
        ChangeImage();
    }
    void OnDisable()
    {
        StopChangingImage = true;
        CancelInvoke();
    }

}
