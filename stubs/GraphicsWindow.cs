// Stand-in for Small Basic's graphics window: a Windows Forms window on its own thread that keeps
// what is drawn on it until Clear, and paints it again whenever it is shown.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.SmallBasic.Library
{
  public static class GraphicsWindow
  {
    static Window window;
    static Color penColor = Color.Black;
    static float penWidth = 2;
    internal static Thread WindowThread;

    public static event SmallBasicCallback KeyDown;
    public static Primitive LastKey { get; private set; }

    /// <summary>
    /// Position and size can only be set here, while Small Basic's GraphicsWindow also lets them be
    /// read.
    /// </summary>
    public static Primitive Top { set { Do(w => w.Top = (int)value.Number); } }
    public static Primitive Left { set { Do(w => w.Left = (int)value.Number); } }
    public static Primitive Width { set { Do(w => w.ClientSize = new Size((int)value.Number, w.ClientSize.Height)); } }
    public static Primitive Height { set { Do(w => w.ClientSize = new Size(w.ClientSize.Width, (int)value.Number)); } }
    public static Primitive CanResize {
      set {
        Do(w => {
          var size = w.ClientSize;
          w.FormBorderStyle = Primitive.ConvertToBoolean(value) ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
          w.ClientSize = size;
        });
      }
    }
    public static Primitive PenWidth { set { penWidth = (float)value.Number; } }
    public static Primitive PenColor { set { penColor = ColorTranslator.FromHtml(value.ToString()); } }

    public static void Clear() => Do(w => { w.Shapes.Clear(); w.Invalidate(); });

    public static void DrawRectangle(Primitive x, Primitive y, Primitive width, Primitive height) =>
      Draw(new Shape { X = (float)x.Number, Y = (float)y.Number, Width = (float)width.Number, Height = (float)height.Number, PenWidth = penWidth, Color = penColor });

    /// <summary>
    /// Text is painted with a fixed slate-blue brush in the form's own font, while Small Basic
    /// paints it with the current BrushColor and its font settings.
    /// </summary>
    public static void DrawText(Primitive x, Primitive y, Primitive text) =>
      Draw(new Shape { X = (float)x.Number, Y = (float)y.Number, Text = text.ToString() });

    public static void ShowMessage(Primitive text, Primitive title) => Do(w => MessageBox.Show(w, text.ToString(), title.ToString()));

    static void Draw(Shape shape) => Do(w => { w.Shapes.Add(shape); w.Invalidate(); });

    static void Do(Action<Window> action)
    {
      if (window == null) {
        var shown = new ManualResetEvent(false);
        WindowThread = new Thread(() => {
          window = new Window();
          window.Shown += (s, e) => shown.Set();
          window.KeyDown += (s, e) => { LastKey = e.KeyCode.ToString(); KeyDown?.Invoke(); };
          window.FormClosed += (s, e) => Environment.Exit(0);
          Application.Run(window);
        }) { IsBackground = true };
        WindowThread.SetApartmentState(ApartmentState.STA);
        WindowThread.Start();
        shown.WaitOne();
      }
      window.Invoke(action, window);
    }
  }

  public sealed class Window : Form
  {
    public readonly List<Shape> Shapes = new List<Shape>();

    public Window()
    {
      StartPosition = FormStartPosition.Manual;
      MaximizeBox = false;
      BackColor = Color.White;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      foreach (var shape in Shapes)
        if (shape.Text == null)
          using (var pen = new Pen(shape.Color, shape.PenWidth)) e.Graphics.DrawRectangle(pen, shape.X, shape.Y, shape.Width, shape.Height);
        else
          e.Graphics.DrawString(shape.Text, Font, Brushes.SlateBlue, shape.X, shape.Y);
    }
  }

  public sealed class Shape
  {
    public float X, Y, Width, Height, PenWidth;
    public Color Color;
    public string Text;
  }
}
