// Stand-in for the TV server's database layer: settings kept as name=value lines in a file beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Gentle.Framework
{
  public abstract class Persistent
  {
    public abstract void Persist();
  }
}

namespace TvDatabase
{
  public class Card
  {
    public int Id { get; set; }
  }

  public class Setting : Gentle.Framework.Persistent
  {
    public string Tag { get; set; }
    public string Value { get; set; }

    /// <summary>
    /// Where Gentle writes to the database, this rereads the file, sets this tag and rewrites every
    /// line, so the next GetSetting sees the value, even in another process.
    /// </summary>
    public override void Persist()
    {
      Dictionary<string, string> settings = TvBusinessLayer.Read();
      settings[Tag] = Value;
      File.WriteAllLines(TvBusinessLayer.FileName, settings.Select(s => s.Key + "=" + s.Value));
    }
  }

  public class TvBusinessLayer
  {
    internal static readonly string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TvSettings.txt");

    internal static Dictionary<string, string> Read()
    {
      if (!File.Exists(FileName))
        return new Dictionary<string, string>();
      return File.ReadAllLines(FileName).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
    }

    public Setting GetSetting(string name)
    {
      string value;
      Read().TryGetValue(name, out value);
      return new Setting { Tag = name, Value = value ?? "" };
    }
  }
}
