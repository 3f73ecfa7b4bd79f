// Stand-in for the rest of Small Basic's runtime library that this program calls.
namespace Microsoft.SmallBasic.Library
{
  public delegate void SmallBasicCallback();

  public static class Math
  {
    public static Primitive Round(Primitive number) => System.Math.Round(number.Number);
  }

  public static class TextWindow
  {
    // The text window is never shown by this stand-in, so there is nothing to wait for.
    public static void PauseIfVisible() { }
  }
}

namespace Microsoft.SmallBasic.Library.Internal
{
  public static class SmallBasicApplication
  {
    public static void BeginProgram() { }

    // The program goes on while its window is open; closing the window ends it.
    public static void EndProgram() => GraphicsWindow.WindowThread?.Join();
  }
}
