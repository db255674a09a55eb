namespace QFramework
{
    /// <summary>
    /// The example's event keys (EventSenderExample / EventReceiverExample), numbered from the id in MgrID.
    /// </summary>
    public enum TestEvent
    {
        TestOne = MgrID.Enemy,
    }
}
