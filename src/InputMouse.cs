/*
 * Each frame, this turns mouse or touch input into a drag delta and a zoom change, published
 * through the static delta and reverseMouse. Space or three touches mark dragging, Z or Y keys
 * mark zooming, and two touches mark both. While button 0 is held, delta holds the frame's
 * movement and its z holds the frame's change in zoom distance. On release, lastPos is parked far
 * off-screen so that the next press starts clean.
 */
using UnityEngine;

[System.Serializable]
public class InputMouse : MonoBehaviour
{
    public int     maxPixelDistance = 150;
    public bool    isDragging;
    public bool    isZooming;
    public float   distance;
    Vector3        lastPos;
    float          lastDistance;
    public static Vector3 delta = Vector3.zero;
    public static Vector3 reverseMouse;
    
    public void Start()
    {
        lastPos      = Input.mousePosition;
        lastDistance = 0;
    }
    
    public void Update()
    {
        delta        = Vector3.zero;
        isDragging   = false;
        isZooming    = false;
        
        if (Input.touchCount == 3 || Input.GetKey(KeyCode.Space))
            isDragging = true;
        
        if (Input.GetKey(KeyCode.Z) || Input.GetKey(KeyCode.Y))
            isZooming  = true;
            
        if (Input.touchCount == 2)
        {
            isZooming  = true;
            isDragging = true;
        }
        
        distance     = 0;
        
        if(Input.GetMouseButton(0))
        {
            delta    = Input.mousePosition - lastPos;
            
            // Jumps beyond maxPixelDistance are dropped. With the sentinel set below, the first
            // pressed frame reads zero: a press at (0,0) is about 1414 pixels from (-1000,-1000),
            // past the default 150.
            if (delta.magnitude > maxPixelDistance)
                delta = Vector3.zero;
            
            if(isZooming)
            {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                    distance = Vector2.Distance(Input.mousePosition, Input.GetTouch(1).position);
                else
                    distance = Vector2.Distance(Input.mousePosition, new Vector2(0, 0));
                
                delta.z  = distance - lastDistance;
                // The first zoom frame has no earlier distance, so its change is forced to zero.
                if(lastDistance == 0)
                    delta.z = 0;
                
                lastDistance = distance;
            }
            else
            {
                lastDistance = 0;
            }
        }
        else
        {
            lastPos         = Input.mousePosition;
            reverseMouse    = lastPos;
            // Flips y so reverseMouse is measured from the top of the screen.
            reverseMouse.y  = Screen.height - reverseMouse.y;
            lastPos         = new Vector3(-1000, -1000, 0);
            lastDistance    = 0;
            return;
        }
        
        lastPos         = Input.mousePosition;
        reverseMouse    = lastPos;
        reverseMouse.y  = Screen.height - reverseMouse.y;
    }
}
