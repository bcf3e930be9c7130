/*
 * Event object that carries a string key, which is fixed at construction.
 */
namespace Utils
{
    public class BackButtonCompletionEvent : IEvent
    {
        public BackButtonCompletionEvent(string key)
        {
            Key = key;
        }

        public string Key { get; private set; }
    }
}
