/*
 * Holds a token and its secret as plain settable properties.
 */
namespace Twitter
{
    public class RequestTokenResponse
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
    }
}
