/*
 * Detects a quick swipe along one configured axis. Mouse-down records the pointer position and the
 * time. Mouse-up measures the distance along that axis only and invokes fripCall when the distance
 * exceeds arrowValue and the elapsed time is below arrowTime.
 */
using UnityEngine;
using UnityEngine.Events;

public class FripGetter : MonoBehaviour {

    private enum Direction
    { 
        Horizontal,
        Vertical,
    }
    private Vector3 onDragMousePosition;
    private float screenSize;
    [SerializeField]
    private float arrowValue;
    [SerializeField]
    private float arrowTime;
    [SerializeField]
    private Direction direction;

    private float onTime;

    public UnityEvent fripCall = new UnityEvent();

	// Use this for initialization
	void Start(){
        screenSize = 100 / (Screen.width + Screen.height);
	}
	
	// Update is called once per frame
	void Update () {
        // If the press and the release fall in the same frame, only the press branch runs.
        if (Input.GetMouseButtonDown(0))
	    {
            OnDrag();
	    }
        else if (Input.GetMouseButtonUp(0))
	    {
            OutDrag();
	    }
	}

    public void OnDrag()
    {
        onDragMousePosition = Input.mousePosition;
        onTime = Time.time;
    }

    public void OutDrag()
    {
        // Both points are projected onto the chosen axis before measuring, so with Horizontal a
        // drag from (100,50) to (400,300) counts as 300 pixels.
        float activeDistance = Vector3.Distance(ActiveDistanceCheck(onDragMousePosition), ActiveDistanceCheck(Input.mousePosition));
        float activeTime = Time.time - onTime;
        
        // Both comparisons are strict: a distance equal to arrowValue, or a time equal to
        // arrowTime, does not fire.
        if (activeDistance > arrowValue && activeTime < arrowTime)
        {
            fripCall.Invoke();
        }
    }

    private Vector3 ActiveDistanceCheck(Vector3 c)
    {
        if (direction == Direction.Horizontal)
        {
            return new Vector3 (c.x, 0, 0);
        }
        else if (direction == Direction.Vertical)
        {
            return new Vector3(0, c.y, 0);
        }
        return Vector3.zero;
    }
}
