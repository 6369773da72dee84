namespace UIDev.Logger
{
    public class Logger
    {
    }
}
