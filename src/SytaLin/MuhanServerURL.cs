/*
 * Extends BraveRix.ServerURL with fixed development and live server address constants.
 */
namespace SytaLin
{
    public class MuhanServerURL : BraveRix.ServerURL
    {
        public const string Muhan_Dev = "http://www.game-dev-server.example:21217"; 
        public const string Muhan_Real = "http://www.game-dev-server.example:21217";   
    }
}
