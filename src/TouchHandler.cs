/*
 * Rebuilds, once per frame, a list of touches whose phases come from comparing frames, and
 * publishes it through the static Touches class. Update matches last frame's touches to
 * Input.touches by fingerId: matched ones become Moved or Stationary, unmatched ones stay one more
 * frame as Ended, and new fingers are added as Began. Start must run before anything reads
 * Touches, since it creates the empty array that Update first reads.
 */
using UnityEngine;

public struct FakeTouch {
    public int fingerId;
    public Vector2 position;
    public Vector2 deltaPosition;
    public float deltaTime;
    public int tapCount;
    public TouchPhase phase;

    public Touch realTouch;

    public FakeTouch(int id, Vector2 pos, Vector2 dPos, float dTime, int taps, TouchPhase tPhase, Touch touch)
    {
        fingerId = id;
        position = pos;
        deltaPosition = dPos;
        deltaTime = dTime;
        tapCount = taps;
        phase = tPhase;

        realTouch = touch;
    }
}

public class TouchHandler : MonoBehaviour {

    void Start()
    {
        Touches.touches = new FakeTouch[0];
        Touches.touchCount = 0;
    }

    void Update()
    {
        FakeTouch[] oldTouches = Touches.touches;
        Touch[] newTouches = Input.touches;

        bool[] touchHasNow = new bool[newTouches.Length];
        // Staging buffer; carried-over touches plus new fingers must fit in these 100 slots.
        FakeTouch[] fakeTouches = new FakeTouch[100];
        int touchIndex = 0;

        for (int i = 0; i < oldTouches.Length; i++)
        {
            // A touch already Ended last frame is dropped now. Example: last frame held 3 Moved
            // and 5 Ended, and Input now has 3 and 7; the result is 3 (Moved or Stationary) then 7
            // (Began).
            if (oldTouches[i].phase == TouchPhase.Ended)
                continue;

            bool touchIsPresent = false;
            for (int j = 0; j < newTouches.Length; j++)
            {
                if (oldTouches[i].fingerId == newTouches[j].fingerId)
                {
                    fakeTouches[touchIndex] = UpdateTouch(oldTouches[i], newTouches[j]);
                    touchIndex++;
                    touchHasNow[j] = true;
                    touchIsPresent = true;
                    break;
                }
            }
            
            if (!touchIsPresent)
            {
                fakeTouches[touchIndex] = EndTouch(oldTouches[i]);
                touchIndex++;
            }
        }
        
        for (int i = 0; i < newTouches.Length; i++)
        {
            if (!touchHasNow[i])
            {
                fakeTouches[touchIndex] = StartTouch(newTouches[i]);
                touchIndex++;
            }

            
        }

        Touches.touches = new FakeTouch[touchIndex];
        for (int i = 0; i < touchIndex; i++)
        {
            Touches.touches[i] = fakeTouches[i];
        }
        Touches.touchCount = touchIndex;
    }

    FakeTouch StartTouch(Touch newTouch)
    {
        return new FakeTouch(newTouch.fingerId, newTouch.position, newTouch.deltaPosition,
            newTouch.deltaTime, newTouch.tapCount, TouchPhase.Began, newTouch);
    }

    FakeTouch UpdateTouch(FakeTouch oldTouch, Touch newTouch)
    {
        TouchPhase phase;
        // The phase comes only from comparing positions, not from the platform touch's own phase.
        if (oldTouch.position == newTouch.position)
            phase = TouchPhase.Stationary;
        else
            phase = TouchPhase.Moved;

        return new FakeTouch(newTouch.fingerId, newTouch.position, newTouch.deltaPosition,
            newTouch.deltaTime, newTouch.tapCount, phase, newTouch);
    }

    /// <summary>
    /// Keeps the last known data so readers still see where the finger lifted.
    /// </summary>
    FakeTouch EndTouch(FakeTouch oldTouch)
    {
        return new FakeTouch(oldTouch.fingerId, oldTouch.position, oldTouch.deltaPosition,
            oldTouch.deltaTime, oldTouch.tapCount, TouchPhase.Ended, oldTouch.realTouch);
    }
}
public static class Touches
{
    public static FakeTouch[] touches;
    public static int touchCount;

    /// <summary>
    /// An index past the end yields a default FakeTouch rather than an error.
    /// </summary>
    public static FakeTouch GetTouch(int index)
    {
        if (index < touches.Length)
        {
            return touches[index];
        }
        return new FakeTouch();
    }
}
