/*
 * Holds the token, its secret, user id and screen name as settable properties.
 */
namespace Twitter
{
    public class AccessTokenResponse
    {
        public string Token { get; set; }
        public string TokenSecret { get; set; }
        public string UserId { get; set; }
        public string ScreenName { get; set; }
    }
}
