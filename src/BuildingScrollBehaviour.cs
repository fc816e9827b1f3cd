/*
 * Scrolls the main camera up and down four stories in response to a single press and drag, then
 * snaps it to the nearest story. Update moves through its states in order: a press enters
 * CHECKING, enough movement switches to DRAGGING, and release calls GoToStair. GoToStair starts an
 * iTween move and sets ANIMATING, and iTween later sends OnAnimationDone. The static lockedNow
 * flag, set by the timed GoToStair overload, halts all input handling until that callback clears
 * it.
 */
using UnityEngine;

public class BuildingScrollBehaviour : MonoBehaviour {

    private const int storyCount = 4;

    public enum State
    {
        CHECKING,
        DRAGGING,
        ANIMATING,
        NONE
    };

    public State state;
    /// <summary>
    /// Height of one story, taken from the floor1 child's renderer bounds; story n sits at camera y
    /// = n * oneUnit.
    /// </summary>
    private float oneUnit;
    private int currentStory;
    private float lastY;
    private Vector3 targetPos;
    private State lastState;
    private float startY;
    MainGameScript main;
    float camSpeed;
    private float startCamY;
    /// <summary>
    /// Stays set from a trash drag until the button is released, so that same press never turns
    /// into a scroll.
    /// </summary>
    private bool draggingTrash = false;

    /// <summary>
    /// Static, so it outlives the object; Start clears it so that a reloaded scene does not inherit
    /// a stale lock.
    /// </summary>
    public static bool lockedNow = false;

    public int story
    {
        get
        {
            return currentStory;
        }
    }

	// Use this for initialization
	void Start () 
    {
        lockedNow = false;
        state = State.NONE;
        targetPos = new Vector3(0, 0, 0);
        currentStory = 0;

        oneUnit = this.transform.Find("floor1").renderer.bounds.size.y;

        main = GameObject.FindObjectOfType(typeof(MainGameScript)) as MainGameScript;
	}

    public bool isDragging()
    {
        return state == BuildingScrollBehaviour.State.DRAGGING;
    }

	// Update is called once per frame
	void Update () 
    {

        if (lockedNow) return;
        if (BookScript.isPresent()) return;

        if (TrashPieceScript.isPieceIsBeingDragged())
        {
            draggingTrash = true;
            
            return;
        }

        if (draggingTrash)
        {
            if (Input.GetMouseButton(0))
            {
                return;
            }
            draggingTrash = false;
        }
        
        switch(state)
        {
            case State.NONE:
                if (Input.GetMouseButton(0))
                {
                    startY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
                    startCamY = Camera.main.transform.position.y;
                    lastState = State.NONE;
                    state = State.CHECKING;
                }
                break;

            case State.CHECKING:
                if (Input.GetMouseButton(0))
                {
                    // Measured from the press point rather than the previous frame, so slow
                    // movement still adds up to the 0.04 threshold; lastY is refreshed every frame
                    // so dragging continues from the latest point without a jump.
                    float diff = (Camera.main.ScreenToWorldPoint(Input.mousePosition).y - startY);

                    lastY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;

                    if (Mathf.Abs(diff) > 0.04f)
                    {
                        iTween.Stop();
                        lastState = state;
                        state = State.DRAGGING;
                    }
                }
                else
                {
                    // A tap that never passes the threshold returns to where it came from: NONE,
                    // or ANIMATING, so a running snap keeps going.
                    state = lastState;
                    lastState = State.CHECKING;
                }

			    break;

            case State.DRAGGING:
                if (Input.GetMouseButton(0))
                {

                    Vector3 pos = Camera.main.transform.position;

                    Vector3 newMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    // The camera moves opposite to the pointer's world motion, so the building
                    // follows the finger; lastY is re-read after the move so the next delta is
                    // measured in the new view.
                    pos.y -= (newMousePos.y - lastY);

                    if (pos.y < 0)
                    {
                        pos.y = 0;
                    }
                    else if (pos.y > oneUnit * 3)
                    {
                        pos.y = 3.0f * oneUnit;
                    }

                    Camera.mainCamera.transform.position = pos;
                    lastY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;

                    
                }
                else
                {
                    Vector3 now = Camera.mainCamera.transform.position;

                    float deltaY = now.y - startCamY;

                    // Moving more than a tenth of a story pushes the target half a story further
                    // in that direction before rounding. Example with oneUnit 2 and startCamY 0:
                    // release at y 0.3 gives deltaY 0.3 > 0.2, y becomes 1.3 and rounds to story
                    // 1, where 0.3 alone would round to 0.
                    if (deltaY > 0.1f * oneUnit)
                    {
                        now.y = now.y + 0.5f * oneUnit;
                    }
                    else if (deltaY < -0.1f * oneUnit)
                    {
                        now.y = now.y - 0.5f * oneUnit;
                    }

                    currentStory = Mathf.RoundToInt(now.y / oneUnit);

                    currentStory = Mathf.Max(0, currentStory);
                    currentStory = Mathf.Min(3, currentStory);

                    GoToStair(currentStory);
                }
                break;

            case State.ANIMATING:
                // A press during a snap goes back through CHECKING with lastState ANIMATING, so a
                // tap lets the move finish and a drag stops it.
                if (Input.GetMouseButton(0))
                {
                    startY = Camera.main.ScreenToWorldPoint(Input.mousePosition).y;
                    startCamY = Camera.main.transform.position.y;
                    lastState = state;
                    state = State.CHECKING;
                }
                else
                {
                    
                }
                break;
        }
	}

    /// <summary>
    /// Reached by iTween's oncomplete message on this gameObject when the camera arrives.
    /// </summary>
    void OnAnimationDone()
    {
        lockedNow = false;
        iTween.Stop(Camera.mainCamera.gameObject);
        lastState = State.ANIMATING;
        state = State.NONE;
    }

    public void GoToStair(int story, float time)
    {

        lockedNow = true;

        currentStory = story;
        Vector3 newPos = Camera.mainCamera.transform.position;

        newPos.y = currentStory * oneUnit;
        MoveCameraTo(newPos, time);
    }

    /// <summary>
    /// Takes one second and leaves lockedNow untouched, so a press can interrupt this move; only y
    /// changes, and x and z keep the camera's current values.
    /// </summary>
    public void GoToStair(int story)
    {
        
        Debug.Log("Go to floor = " + story);
        
        currentStory = story;
        Vector3 newPos = Camera.mainCamera.transform.position;

        newPos.y = currentStory * oneUnit;
        MoveCameraTo(newPos, 1.0F);
        
    }

    private void MoveCameraTo(Vector3 p, float time)
    {
        iTween.MoveTo(Camera.mainCamera.gameObject, iTween.Hash("position", p , "time", time, "oncomplete", "OnAnimationDone" , "oncompletetarget", this.gameObject));
        state = State.ANIMATING;
    }

}
