// Stand-ins for the I2 Localization and Unbiased Time plug-ins.
using System;
using System.IO;
using System.Linq;

namespace I2.Loc {
	public static class ScriptLocalization {
		// A term the file lacks comes back as the term.
		public static string Get(string term) => File.ReadLines(Path.Combine(AppContext.BaseDirectory, "Terms.txt")).Select(l => l.Split('=', 2)).FirstOrDefault(p => p[0] == term)?[1] ?? term;
	}
}

public class UnbiasedTime {
	public static UnbiasedTime Instance = new();
	public DateTime Now() => DateTime.Now;
}
