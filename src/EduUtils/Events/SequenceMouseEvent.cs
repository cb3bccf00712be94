using EduUtils.Visual;

namespace EduUtils.Events
{
    /// <summary>
    /// Mouse events with the clicked ObjectSequence
    /// </summary>
    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
    {
        protected override ObjectSequence target
        {
            get { return GetComponent<ObjectSequence>(); }
        }
    }
}
