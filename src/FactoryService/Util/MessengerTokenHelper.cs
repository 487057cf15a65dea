namespace FactoryService.Util
{
    /// <summary>
    /// Tokens of the MVVM Light messages the views exchange.
    /// </summary>
    public static class MessengerTokenHelper
    {
        public const string ReturnCommandToken = "ReturnCommandToken";
        public const string WindowStateToken = "WindowStateToken";
        public const string ShowCursorsToken = "ShowCursorsToken";
    }
}
