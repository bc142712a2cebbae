/*
 * The event that EventManager hands to its listeners, carrying one value, such as the id of the
 * answer the player chose.
 */
public class BasicEvent
{
    public BasicEvent(object data)
    {
        Data = data;
    }

    public object Data { get; private set; }
}
