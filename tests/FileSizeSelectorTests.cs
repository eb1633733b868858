/*
 * Runs the keep_file program's entry point in-process against real files in a fresh temp folder,
 * capturing Console output, then checks which files remain. Each test makes files of set sizes,
 * runs one command and compares printed text and sorted leftover names.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace keep_file.Tests
{
	// One class: the tests change Console and the current folder.
	public class FileSizeSelectorTests : IDisposable
	{
		/// <summary>
		/// xUnit builds a new instance per test, so each test gets its own empty folder.
		/// </summary>
		readonly string dir = Directory.CreateTempSubdirectory().FullName;

		public FileSizeSelectorTests() => Directory.SetCurrentDirectory(dir);

		public void Dispose() => Directory.Delete(dir, true);

		static string Make(string name, int size)
		{
			File.WriteAllBytes(name, new byte[size]);
			return name;
		}

		/// <summary>
		/// Sorting makes the joined names comparable regardless of directory listing order.
		/// </summary>
		static string Left() => string.Join(" ", Directory.GetFiles(".").Select(Path.GetFileName).Order());

		static string Run(params string[] args)
		{
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			// The array is wrapped so Invoke passes it as Main's single argument rather than
			// spreading it.
			Assembly.Load("keep_file").EntryPoint.Invoke(null, new object[] { args });
			return output.ToString();
		}

		[Fact]
		public void KeepLargestLeavesOnlyTheLargest()
		{
			Assert.Equal("", Run("-keep_largest", Make("a", 10), Make("b", 30), Make("c", 20)));
			Assert.Equal("b", Left());
		}

		[Fact]
		public void KeepSmallestInAnyCaseLeavesOnlyTheSmallest()
		{
			Run("-Keep_Smallest", Make("a", 20), Make("b", 10), Make("c", 30));
			Assert.Equal("b", Left());
		}

		[Fact]
		public void MissingFileDeletesNothingAndPrintsUsage()
		{
			string output = Run("-keep_largest", Make("a", 10), "missing", Make("b", 30));
			Assert.StartsWith("File (missing) does not exist\n\nUSAGE:", output);
			Assert.Equal("a b", Left());
		}

		[Fact]
		public void TieAndAnotherSpellingKeepTheEarliestFile()
		{
			// The full path names the same file as "b", so survivor "b" shows it is neither
			// deleted as a duplicate nor loses the 30-byte tie to "c".
			Run("-keep_largest", Make("a", 10), Make("b", 30), Path.GetFullPath("b"), Make("c", 30));
			Assert.Equal("b", Left());
		}

		[Fact]
		public void UnknownCommandOrOneFileDeletesNothingAndPrintsUsage()
		{
			Assert.Contains("USAGE:", Run("-keep_middle", Make("a", 10), Make("b", 30)));
			Assert.Contains("USAGE:", Run("-keep_largest", "a"));
			Assert.Equal("a b", Left());
		}
	}
}
