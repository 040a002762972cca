// Stands in for Unity's engine part Event and EventType (the GUI event of the frame: the click host set, else a repaint).
namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0,
        Repaint = 7,
        Layout = 8,
        Used = 12
    }

    public class Event
    {
        public static Event current;

        public EventType type;
        public Vector2 mousePosition;
        public int button;

        // The event is taken by a control: the ones after it don't see it.
        public void Use() { type = EventType.Used; }
    }
}
