// The Player: does Unity's part for the game and no more. It starts the game's own start class, runs
// frames in real time and reads commands from stdin (see README): click, wait, screen, network, quit.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using TMPro;
using UnityEngine;

namespace MelleVel.Player
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			// Since the check is i + 1 < args.Length, a trailing "--data" with no value is
			// ignored. If "--data" appears twice, the later value wins.
			for (var i = 0; i + 1 < args.Length; i++)
			{
				if (args[i] == "--data")
				{
					Application.persistentDataPath = args[i + 1];
				}
			}
			// The game's start.
			new GameObject("Bootup").AddComponent<MelleVel.Scenes.Bootup.BootupScene>();
			var lines = new BlockingCollection<string>();
			// Stdin is read on a background thread so the frame loop never blocks on ReadLine. At
			// end of input, CompleteAdding lets the loop quit once the queue is empty.
			new Thread(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					lines.Add(line);
				}
				lines.CompleteAdding();
			}) { IsBackground = true }.Start();
			var clock = Stopwatch.StartNew();
			double last = 0, waitUntil = 0;
			while (true)
			{
				var now = clock.Elapsed.TotalSeconds;
				// Each pass ticks the engine with the real seconds elapsed since the previous
				// pass.
				Engine.Tick((float)(now - last));
				last = now;
				// During a wait, frames keep ticking and commands stay queued. At most one command
				// runs per pass. For example, "wait 2" at 5 s sets waitUntil to 7, so the next
				// command runs on the first pass at or after 7 s.
				if (now >= waitUntil)
				{
					if (lines.TryTake(out var line))
					{
						var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
						// Blank lines split into no words and are skipped. Execute returns false
						// only for "quit".
						if (words.Length > 0 && !Execute(words, now, ref waitUntil))
						{
							Engine.Quit();
							return 0;
						}
					}
					else if (lines.IsCompleted)
					{
						Engine.Quit();
						return 0;
					}
				}
				// Passes come about every 15 ms plus the time the tick takes.
				Thread.Sleep(15);
			}
		}

		static bool Execute(string[] words, double now, ref double waitUntil)
		{
			switch (words[0])
			{
				case "quit":
					return false;
				case "wait":
					// The number is parsed with the invariant culture, so "0.5" reads the same on
					// every machine.
					waitUntil = now + double.Parse(words[1], CultureInfo.InvariantCulture);
					break;
				case "screen":
					Console.WriteLine(FormattableString.Invariant($"--- screen at {Time.time:F1} s ---"));
					// Roots are the objects with no parent. Each root is printed depth-first.
					foreach (var root in Engine.AllObjects.Where(o => o.transform.parent == null))
					{
						Print(root.transform, "");
					}
					break;
				case "click":
					Click(words);
					break;
				case "network":
					// Only "network off" makes the network unreachable. Any other argument, or
					// none, makes it reachable.
					Application.internetReachability = words.Length > 1 && words[1] == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
					break;
				default:
					Console.WriteLine("unknown command: " + words[0]);
					break;
			}
			return true;
		}

		static void Print(Transform t, string indent)
		{
			// An inactive object is skipped together with its whole subtree.
			if (!t.gameObject.activeInHierarchy)
			{
				return;
			}
			var text = t.GetComponent<TextMeshProUGUI>();
			var image = t.GetComponent<UnityEngine.UI.Image>();
			// Text is shown only while its component is enabled, and an image is mentioned only
			// when it is disabled.
			Console.WriteLine(indent + t.name + (text != null && text.enabled ? " \"" + text.text + "\"" : "") + (image != null && !image.enabled ? " (image off)" : ""));
			foreach (Transform child in t)
			{
				Print(child, indent + "  ");
			}
		}

		/// <summary>click Type[#n].Method [args...]: the n-th component of that type, active ones first.</summary>
		static void Click(string[] words)
		{
			// For "Shop#2.Buy", the last dot gives method Buy and type "Shop#2", which then splits
			// into index 2 and type Shop. Using the last dot lets the type be a full name that
			// contains dots.
			var target = words.Length > 1 ? words[1] : "";
			var dot = target.LastIndexOf('.');
			var typeName = dot < 0 ? target : target.Substring(0, dot);
			var index = 0;
			var hash = typeName.IndexOf('#');
			if (hash >= 0)
			{
				index = int.Parse(typeName.Substring(hash + 1));
				typeName = typeName.Substring(0, hash);
			}
			// OrderBy is stable, so active components come first and scene order is kept within
			// each group.
			var components = Engine.AllObjects.SelectMany(o => o.GetComponents<Component>())
				.Where(c => IsOfType(c.GetType(), typeName)).OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).ToList();
			// Without a dot there is no method name.
			if (dot < 0 || index >= components.Count)
			{
				Console.WriteLine("click: no " + typeName + "#" + index + " in the scene");
				return;
			}
			var args = words.Skip(2).ToArray();
			var methodName = target.Substring(dot + 1);
			// Among the overloads that fit, the one with the fewest parameters wins.
			var method = components[index].GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.Where(m => m.Name == methodName && Fits(m.GetParameters(), args))
				.OrderBy(m => m.GetParameters().Length).FirstOrDefault();
			if (method == null)
			{
				Console.WriteLine("click: " + typeName + " has no public method " + methodName + " taking " + args.Length + " argument(s)");
				return;
			}
			try
			{
				var parameters = method.GetParameters();
				// Parameters with no word get their declared default values.
				method.Invoke(components[index], parameters.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray());
			}
			catch (Exception e)
			{
				// Invoke wraps the method's exception, so its inner message is the one printed.
				Console.WriteLine("click: " + typeName + "." + methodName + " failed: " + (e.InnerException ?? e).Message);
			}
		}

		static bool IsOfType(Type type, string name)
		{
			// Walking the base types lets a base class name match its subclasses, by short or full
			// name.
			for (var t = type; t != null; t = t.BaseType)
			{
				if (t.Name == name || t.FullName == name)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>The method takes that many arguments and each word converts to its parameter (so `Show 5` picks Show(double), not Show(bool)).</summary>
		static bool Fits(ParameterInfo[] parameters, string[] args)
		{
			// The method is rejected if there are more words than parameters, or if any parameter
			// beyond the words is not optional.
			if (parameters.Length < args.Length || !parameters.Skip(args.Length).All(p => p.IsOptional))
			{
				return false;
			}
			try
			{
				for (var i = 0; i < args.Length; i++)
				{
					// Each word is converted on trial; a conversion that throws means the method
					// does not fit.
					Convert(args[i], parameters[i].ParameterType);
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		static object Convert(string word, Type type)
		{
			// A quoted word loses its quotes. "null" gives null for reference types. Nullable
			// types are unwrapped, and enum names match case-insensitively.
			word = word.Trim('"');
			if (word == "null" && !type.IsValueType)
			{
				return null;
			}
			type = Nullable.GetUnderlyingType(type) ?? type;
			return type.IsEnum ? Enum.Parse(type, word, true) : System.Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
		}
	}
}
