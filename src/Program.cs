// The start: Small Basic leaves the call of _Main to its own host.
static class Program
{
  /// <summary>
  /// The tests invoke this entry point with no arguments, so it must stay parameterless.
  /// </summary>
  static void Main() => _SmallBasicProgram._Main();
}
