// Stand-in for Small Basic's value: a number or a text, kept as text as Small Basic keeps it.
using System;
using System.Globalization;

namespace Microsoft.SmallBasic.Library
{
  /// <summary>
  /// Unlike Small Basic's Primitive, this one cannot hold arrays.
  /// </summary>
  public struct Primitive
  {
    readonly string text;

    public Primitive(string text) { this.text = text; }
    public Primitive(double number) { text = number.ToString(CultureInfo.InvariantCulture); }

    public static implicit operator Primitive(string text) => new Primitive(text);
    public static implicit operator Primitive(double number) => new Primitive(number);

    internal bool IsNumber => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _);
    /// <summary>
    /// Numbers are parsed as double, where Small Basic calculates with decimal, so fractional
    /// results can differ.
    /// </summary>
    internal double Number => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? number : 0;

    public static Primitive operator +(Primitive a, Primitive b) => a.IsNumber && b.IsNumber ? new Primitive(a.Number + b.Number) : new Primitive(string.Concat(a.text, b.text));
    public static Primitive operator -(Primitive a, Primitive b) => a.Number - b.Number;
    public static Primitive operator /(Primitive a, Primitive b) => a.Number / b.Number;
    public static Primitive operator >(Primitive a, Primitive b) => Bool(a.Number > b.Number);
    public static Primitive operator <(Primitive a, Primitive b) => Bool(a.Number < b.Number);
    public static Primitive operator >=(Primitive a, Primitive b) => Bool(a.Number >= b.Number);
    public static Primitive operator <=(Primitive a, Primitive b) => Bool(a.Number <= b.Number);
    public static Primitive operator ==(Primitive a, Primitive b) => Bool(a.IsNumber && b.IsNumber ? a.Number == b.Number : string.Equals(a.text, b.text, StringComparison.OrdinalIgnoreCase));
    public static Primitive operator !=(Primitive a, Primitive b) => Bool(!ConvertToBoolean(a == b));

    public static Primitive op_And(Primitive a, Primitive b) => Bool(ConvertToBoolean(a) && ConvertToBoolean(b));
    public static bool ConvertToBoolean(Primitive value) => string.Equals(value.text, "True", StringComparison.OrdinalIgnoreCase);
    static Primitive Bool(bool value) => value ? "True" : "False";

    public override string ToString() => text;
  }
}
