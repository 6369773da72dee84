using System.Collections.Specialized;
using System.Web;

// Reads a URL query string such as the forms ticket's user data.
public class URLMessage
{
    private NameValueCollection parameters;

    public URLMessage(string message)
    {
        parameters = HttpUtility.ParseQueryString(message);
    }

    // The decoded value of name, or defaultValue where the name is absent.
    public string GetParam(string name, string defaultValue)
    {
        return parameters[name] ?? defaultValue;
    }
}
