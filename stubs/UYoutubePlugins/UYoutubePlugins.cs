// Stand-in for the YouTube web-view plug-in: there is no web view here, so opening one prints that
// it opens.
using System;

public static class UYoutubePlugins
{
    public static void StartWebview() { Console.WriteLine("web view opens"); }
}
