using UnityEngine;

public class Swipe : MonoBehaviour
{

    // boolean variables to tell us about the direction of the swipe
    private bool swipeLeft;
    private bool swipeRight;


    // "other" variables that are useful to use the swipe control
    private bool isDraging;
    private Vector2 startTouch;
    private Vector2 swipeDelta;


    // tells us about the direction of the swipe
    public bool SwipeLeft { get { return swipeLeft; } }
    public bool SwipeRight { get { return swipeRight; } }


    //tells us whether the input detect is latest or a continue  input 
    public Vector2 SwipeDelta { get { return swipeDelta; } }


    void Update()
    {
        //  Sets Variable back to false, to check every Frame if its true again

        swipeLeft = swipeRight = false;

        // Input checker
        if (Input.GetMouseButtonDown(0))
        {
            isDraging = true;
            startTouch = Input.mousePosition;

        }

        else if (Input.GetMouseButtonUp(0))
        {
            Reset();
            isDraging = false;

        }

        // Mobile input
        if (Input.touches.Length > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                isDraging = true;
                startTouch = Input.touches[0].position;
            }

            else if
                (Input.touches[0].phase == TouchPhase.Ended ||
                Input.touches[0].phase == TouchPhase.Canceled)
            {
                Reset();
                isDraging = false;
            }

        }



        // Calculate the distance 
        swipeDelta = Vector2.zero;

        if (isDraging) 
        {
            if (Input.touches.Length > 0)
            {
                swipeDelta = Input.touches[0].position - startTouch;

            }

            else if (Input.GetMouseButton(0))
            {
                swipeDelta = (Vector2)Input.mousePosition - startTouch;

            }
        }


        //  Did we cross the deadzone
        if (swipeDelta.magnitude > 50)
        {
            // need to compare if were in greater swipe from x or y
            float x = swipeDelta.x;
            float y = swipeDelta.y;

            if (Mathf.Abs(x) > Mathf.Abs(y))
            {

                //left 
                if (x < 0)
                {
                    swipeLeft = true;

                }
                //right
                else
                {
                    swipeRight = true;

                }
            }


            // Clears the start point after a swipe is read, so one drag gives one swipe event, not
            // one per frame.
            Reset();
        }



    }



    void Reset()
    {
        startTouch = swipeDelta = Vector2.zero;
        isDraging = false;

    }


}
