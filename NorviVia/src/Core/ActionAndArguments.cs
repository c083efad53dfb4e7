/*
 * Holds a callback with its string arguments; the one-parameter constructor leaves Arguments null,
 * so readers must allow for that.
 */
namespace NorviVia.Core
{
    public struct ActionAndArguments
    {
        public CallbackAction Action;
        public string[] Arguments;

        public ActionAndArguments(CallbackAction action)
        {
            Action = action;
            Arguments = null;
        }

        public ActionAndArguments(CallbackAction action, string[] args)
        {
            Action = action;
            Arguments = args;
        }
    }
}
