// Stand-in for the FingerGestures plug-in's drag recognizer (DragGestureRecognizer): no touch
// screen; the host reports a finger's move with Move, which raises OnDragMove.
using UnityEngine;

public class DragGestureRecognizer : MonoBehaviour
{
    public delegate void DragHandler(DragGestureRecognizer source);
    public event DragHandler OnDragMove;
    public Vector2 MoveDelta { get; private set; }

    public void Move(Vector2 delta)
    {
        MoveDelta = delta;
        OnDragMove?.Invoke(this);
    }
}
