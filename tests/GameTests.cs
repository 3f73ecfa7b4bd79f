// Each test starts the program through its own Main, in an application domain of its own so that
// its state starts anew, and reads what its window shows.
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.SmallBasic.Library;
using Xunit;

public class Run : MarshalByRefObject
{
  /// <summary>
  /// OnKeyDown is protected on Control, so reflection is the way to raise the key event as the form
  /// itself would.
  /// </summary>
  static readonly MethodInfo onKeyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
  Window window;
  Thread main;

  public static Run Start()
  {
    // Each domain has its own statics, so GraphicsWindow's window and key handler start anew for
    // every test.
    var domain = AppDomain.CreateDomain("program", null, AppDomain.CurrentDomain.SetupInformation);
    // Run derives from MarshalByRefObject, so calls on this proxy run inside the new domain.
    var run = (Run)domain.CreateInstanceAndUnwrap(typeof(Run).Assembly.FullName, typeof(Run).FullName);
    run.Begin();
    return run;
  }

  public void Begin()
  {
    (main = new Thread(() => Assembly.Load("Game").EntryPoint.Invoke(null, null)) { IsBackground = true }).Start();
    // KeyDown is a field-like event, so its backing field is private; a non-null value means the
    // program has attached its handler.
    var keyDown = typeof(GraphicsWindow).GetField("KeyDown", BindingFlags.NonPublic | BindingFlags.Static);
    while (keyDown.GetValue(null) == null) Thread.Sleep(10);
    window = Application.OpenForms.OfType<Window>().Single();
  }

  // True once the program's own thread has ended its check and waits for the window, not spinning.
  public bool Waits() => SpinWait.SpinUntil(() => (main.ThreadState & ThreadState.WaitSleepJoin) != 0, 5000);

  /// <summary>
  /// The window belongs to its own thread, so its properties are read through Invoke.
  /// </summary>
  public string Bounds() => (string)window.Invoke((Func<string>)(() => $"{window.Left},{window.Top} {window.ClientSize.Width}x{window.ClientSize.Height} {window.FormBorderStyle} {window.MaximizeBox}"));

  // Presses the keys on the window's own thread; returns once they are handled or a message box is open.
  public void Press(string keys)
  {
    foreach (var key in keys)
      window.BeginInvoke((Action)(() => onKeyDown.Invoke(window, new object[] { new KeyEventArgs((Keys)key) })));
    // The window's thread runs queued calls in order, so this empty Invoke returns only after the
    // key presses before it.
    window.Invoke((Action)(() => { }));
  }

  public string[] Shown() => (string[])window.Invoke((Func<string[]>)(() => window.Shapes.Select(s => s.Text == null
    ? $"Rectangle {s.Color.Name} {s.PenWidth} {s.X},{s.Y} {s.Width}x{s.Height}"
    : $"Text {s.X},{s.Y} {s.Text}").ToArray()));

  // Reads the open message boxes, then answers each with its OK button.
  public string[] Messages() => (string[])window.Invoke((Func<string[]>)(() => Application.OpenForms.Cast<Form>().Where(f => f != window).ToList().Select(box => {
    var text = box.Text + ": " + box.GetType().GetProperty("UIAMessage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
    // The forms were copied to a list first, because a click closes a box and would change
    // OpenForms during enumeration.
    box.Controls.OfType<Button>().Single().PerformClick();
    return text;
  }).ToArray()));
}

public class GameTests
{
  /// <summary>
  /// Expected shapes for one status drawing; the player rectangle sits 251 further on, so (230,
  /// 410) is drawn at 481,661.
  /// </summary>
  static string[] Drawn(int x, int y, int movedX, int movedY) => new[] {
    $"Rectangle Black 3 {x + 251},{y + 251} 2x2", "Rectangle Red 3 251,251 3x3",
    "Text 30,460 Padrão do X: 1 e Padrão do Y: 2/ Meio está em: 0, 0",
    $"Text 30,475 Movimentou no X: {movedX}/ Movimentou no Y: {movedY}// Cordenada: {x}, {y}" };

  [Fact]
  public void StartOpensTheWindowWithNothingDrawn()
  {
    var run = Run.Start();
    Assert.Equal("400,110 501x501 FixedSingle False", run.Bounds());
    Assert.Empty(run.Shown());
    // The program's thread must be blocked, not busy, once the window is open.
    Assert.True(run.Waits());
  }

  [Fact]
  public void WWalksTowardTheMiddleAndRedraws()
  {
    var run = Run.Start();
    run.Press("W");
    Assert.Equal(Drawn(230, 410, 1, 0), run.Shown());
    run.Press("W");
    Assert.Equal(Drawn(229, 409, 0, 1), run.Shown());
  }

  [Fact]
  public void SWalksAwayAndRedraws()
  {
    var run = Run.Start();
    run.Press("S");
    Assert.Equal(Drawn(232, 410, 1, 0), run.Shown());
    run.Press("S");
    Assert.Equal(Drawn(233, 411, 0, 1), run.Shown());
  }

  [Fact]
  public void OtherKeyDrawsTheStatusAgainWithoutMovingOrClearing()
  {
    var run = Run.Start();
    run.Press("AA");
    // Other keys add the status again without Clear, so two presses show it twice.
    Assert.Equal(Drawn(231, 410, 0, 0).Concat(Drawn(231, 410, 0, 0)), run.Shown());
  }

  [Fact]
  public void ReachingTheMiddleShowsTheMessage()
  {
    var run = Run.Start();
    // After 552 presses the middle is not yet reached, so no message box is open.
    run.Press(new string('W', 552));
    Assert.Empty(run.Messages());
    run.Press("W");
    Assert.Equal(new[] { "Chegada: Você chegou!" }, run.Messages());
    // The status is drawn once the box's own message loop has ended, after the click.
    SpinWait.SpinUntil(() => run.Shown().Length > 0, 5000);
    Assert.Equal(Drawn(0, 0, 1, 0), run.Shown());
  }
}
