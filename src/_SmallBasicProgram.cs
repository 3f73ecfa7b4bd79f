/// <summary>
/// Walks a point one unit at a time from a start position toward a centre at (0,0), alternating
/// runs along X and Y in a staircase whose run lengths come from the ratio of the start
/// coordinates. _Main sets the start point and derives the run lengths, hooks executeprogram to key
/// presses, then dry-runs the same stepping rule on copies for z steps to record whether that walk
/// ends exactly on the centre. Each key press steps the shared x, y toward (W) or away from (S) the
/// centre and calls desenharinterface to redraw. All state lives in static fields shared by the
/// three methods.
/// </summary>
internal sealed class _SmallBasicProgram
{
  /// <summary>
  /// Centre coordinates; both walks head for this point, and the shown code only ever sets them to
  /// 0.
  /// </summary>
  private static Microsoft.SmallBasic.Library.Primitive xdomeio;
  private static Microsoft.SmallBasic.Library.Primitive ydomeio;
  private static Microsoft.SmallBasic.Library.Primitive x;
  private static Microsoft.SmallBasic.Library.Primitive y;
  private static Microsoft.SmallBasic.Library.Primitive z;
  /// <summary>
  /// Run length per axis: a turn on an axis lasts until its step counter exceeds this value, so
  /// each turn is padrao + 1 steps.
  /// </summary>
  private static Microsoft.SmallBasic.Library.Primitive padraox;
  private static Microsoft.SmallBasic.Library.Primitive padraoy;
  /// <summary>
  /// Steps taken in the current turn of the interactive walk; reset to 0 whenever the turn passes
  /// to the other axis.
  /// </summary>
  private static Microsoft.SmallBasic.Library.Primitive moverpadraox;
  private static Microsoft.SmallBasic.Library.Primitive moverpadraoy;
  /// <summary>
  /// String flags "True"/"False" saying which axis the interactive walk moves; they are always set
  /// as a pair, so exactly one is "True".
  /// </summary>
  private static Microsoft.SmallBasic.Library.Primitive vezx;
  private static Microsoft.SmallBasic.Library.Primitive vezy;
  /// <summary>
  /// Keeps the dry-run loop in _Main going while "True".
  /// </summary>
  private static Microsoft.SmallBasic.Library.Primitive verificação;
  private static Microsoft.SmallBasic.Library.Primitive contagemdemovimento;
  /// <summary>
  /// The dry run's own turn flags and counters mirror the interactive ones, so simulating does not
  /// disturb x, y or the key-driven turn state.
  /// </summary>
  private static Microsoft.SmallBasic.Library.Primitive vezdaverificaçãox;
  private static Microsoft.SmallBasic.Library.Primitive vezdaverificaçãoy;
  private static Microsoft.SmallBasic.Library.Primitive mudarverificarx;
  private static Microsoft.SmallBasic.Library.Primitive mudarverificary;
  private static Microsoft.SmallBasic.Library.Primitive verificarx;
  private static Microsoft.SmallBasic.Library.Primitive verificary;
  /// <summary>
  /// Dry-run outcome: "True" when the walk ended exactly on the centre; otherwise the two
  /// differences hold the signed offset left over.
  /// </summary>
  private static Microsoft.SmallBasic.Library.Primitive trilhaexata;
  private static Microsoft.SmallBasic.Library.Primitive diferençadedistanciax;
  private static Microsoft.SmallBasic.Library.Primitive diferençadedistanciay;

  internal static void _Main()
  {
    
    Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.BeginProgram();
    Microsoft.SmallBasic.Library.GraphicsWindow.Top = 110;
    Microsoft.SmallBasic.Library.GraphicsWindow.Left = 400;
    Microsoft.SmallBasic.Library.GraphicsWindow.Width = 501;
    Microsoft.SmallBasic.Library.GraphicsWindow.Height = 501;
    Microsoft.SmallBasic.Library.GraphicsWindow.CanResize = "False";
    xdomeio = 0;
    ydomeio = 0;
    x = 231;
    y = 410;
    // z is the larger coordinate, 410 here; it is both the numerator of the run ratios and the
    // step budget of the dry run.
    if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(x > y)) {
      z = x;
    } else {
      z = y;
    }
    // With x=231, y=410: padraox = Round(410/410) = 1 and padraoy = Round(410/231) = Round(1.77) =
    // 2, so each cycle is 2 X steps then 3 Y steps, giving the farther axis the longer run.
    padraox = Microsoft.SmallBasic.Library.Math.Round(z / y);
    padraoy = Microsoft.SmallBasic.Library.Math.Round(z / x);
    moverpadraox = 0;
    moverpadraoy = 0;
    vezx = "True";
    vezy = "False";
    // Main draws nothing itself, so the window stays blank until the first key press calls
    // desenharinterface.
    Microsoft.SmallBasic.Library.GraphicsWindow.KeyDown += executeprogram;
    verificação = "True";
    contagemdemovimento = 0;
    vezdaverificaçãox = "True";
    vezdaverificaçãoy = "False";
    mudarverificarx = 0;
    mudarverificary = 0;
    // The dry run works on copies so x and y keep the start point for the interactive walk.
    verificarx = x;
    verificary = y;
    // Each pass takes one step on the current axis; when an X turn ends, the Y block below runs in
    // the same pass, so one pass can add 2 to the move count.
    while (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(verificação == "True")) {
      if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(vezdaverificaçãox == "True")) {
        // Because of >=, a coordinate already at the centre value steps past it by one and comes
        // back on its next step.
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(verificarx >= xdomeio)) {
          verificarx = (verificarx - 1);
          mudarverificarx = (mudarverificarx + 1);
          contagemdemovimento = (contagemdemovimento + 1);
        } else {
          verificarx = (verificarx + 1);
          mudarverificarx = (mudarverificarx + 1);
          contagemdemovimento = (contagemdemovimento + 1);
        }
        // Strict >: with padraox = 1 the switch happens after the second X step, not the first.
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(mudarverificarx > padraox)) {
          mudarverificarx = 0;
          vezdaverificaçãox = "False";
          vezdaverificaçãoy = "True";
        }
      }
      if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(vezdaverificaçãoy == "True")) {
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(verificary >= ydomeio)) {
          verificary = (verificary - 1);
          mudarverificary = (mudarverificary + 1);
          contagemdemovimento = (contagemdemovimento + 1);
        } else {
          verificary = (verificary + 1);
          mudarverificary = (mudarverificary + 1);
          contagemdemovimento = (contagemdemovimento + 1);
        }
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(mudarverificary > padraoy)) {
          mudarverificary = 0;
          vezdaverificaçãox = "True";
          vezdaverificaçãoy = "False";
        }
      }
      // The loop leaves only through this branch, when the move count equals z; both outcomes set
      // verificação to "False".
      if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(contagemdemovimento == z)) {
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And(verificarx == xdomeio, verificary == ydomeio))) {
          trilhaexata = "True";
          verificação = "False";
        } else {
          // Signed offsets from the centre, e.g. verificarx = -2 gives -2.
          diferençadedistanciax = (verificarx - xdomeio);
          diferençadedistanciay = (verificary - ydomeio);
          trilhaexata = "False";
          verificação = "False";
        }
      }
    }
    
    Microsoft.SmallBasic.Library.TextWindow.PauseIfVisible();
    //End of Main
    Microsoft.SmallBasic.Library.Internal.SmallBasicApplication.EndProgram();
  }

  /// <summary>
  /// Runs on every KeyDown. W and S share x, y, vezx/vezy and the moverpadrao counters, so turn
  /// progress carries across presses and direction changes. Any other key skips Clear but still
  /// redraws over the existing picture.
  /// </summary>
  internal static void executeprogram()
  {
    if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.GraphicsWindow.LastKey == "W")) {
      // Clearing first leaves only the new position and fresh status text on screen.
      Microsoft.SmallBasic.Library.GraphicsWindow.Clear();
      if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(vezx == "True")) {
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(x >= xdomeio)) {
          x = (x - 1);
          moverpadraox = (moverpadraox + 1);
        } else {
          x = (x + 1);
          moverpadraox = (moverpadraox + 1);
        }
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(moverpadraox > padraox)) {
          moverpadraox = 0;
          vezx = "False";
          vezy = "True";
        }
      }
      if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(vezy == "True")) {
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(y >= ydomeio)) {
          y = (y - 1);
          moverpadraoy = (moverpadraoy + 1);
        } else {
          y = (y + 1);
          moverpadraoy = (moverpadraoy + 1);
        }
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(moverpadraoy > padraoy)) {
          moverpadraoy = 0;
          vezx = "True";
          vezy = "False";
        }
      }
      // Checked after both axis blocks, and only for W, so arrival shows a message only when
      // moving toward the centre.
      if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.Primitive.op_And(x == xdomeio, y == ydomeio))) {
        Microsoft.SmallBasic.Library.GraphicsWindow.ShowMessage("Você chegou!", "Chegada");
      }
    }
    // Mirrors W with the signs swapped: from x = 231, one S step on the X turn gives 232, moving
    // away from the centre on either side.
    if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(Microsoft.SmallBasic.Library.GraphicsWindow.LastKey == "S")) {
      Microsoft.SmallBasic.Library.GraphicsWindow.Clear();
      if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(vezx == "True")) {
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(x >= xdomeio)) {
          x = (x + 1);
          moverpadraox = (moverpadraox + 1);
        } else {
          x = (x - 1);
          moverpadraox = (moverpadraox + 1);
        }
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(moverpadraox > padraox)) {
          moverpadraox = 0;
          vezx = "False";
          vezy = "True";
        }
      }
      if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(vezy == "True")) {
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(y >= ydomeio)) {
          y = (y + 1);
          moverpadraoy = (moverpadraoy + 1);
        } else {
          y = (y - 1);
          moverpadraoy = (moverpadraoy + 1);
        }
        if (Microsoft.SmallBasic.Library.Primitive.ConvertToBoolean(moverpadraoy > padraoy)) {
          moverpadraoy = 0;
          vezx = "True";
          vezy = "False";
        }
      }
    }
    desenharinterface();
  }

  internal static void desenharinterface()
  {
    Microsoft.SmallBasic.Library.GraphicsWindow.PenWidth = 3;
    Microsoft.SmallBasic.Library.GraphicsWindow.PenColor = "Black";
    // Adding 251 shifts logical (0,0) near the middle of the 501-pixel window; y is not flipped,
    // so larger y draws lower, and the start (231,410) lands at pixel (482,661).
    Microsoft.SmallBasic.Library.GraphicsWindow.DrawRectangle(x + 251, y + 251, 2, 2);
    Microsoft.SmallBasic.Library.GraphicsWindow.PenColor = "Red";
    Microsoft.SmallBasic.Library.GraphicsWindow.DrawRectangle(xdomeio + 251, ydomeio + 251, 3, 3);
    // Status rows sit at heights 460 and 475, along the bottom edge of the window.
    Microsoft.SmallBasic.Library.GraphicsWindow.DrawText(30, 460, "Padrão do X: " + padraox + " e Padrão do Y: " + padraoy + "/ Meio está em: " + xdomeio + ", " + ydomeio);
    Microsoft.SmallBasic.Library.GraphicsWindow.DrawText(30, 475, "Movimentou no X: " + moverpadraox + "/ Movimentou no Y: " + moverpadraoy + "// Cordenada: " + x + ", " + y);
  }

}
