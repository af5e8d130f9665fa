/*
 * Checks Json.NET's ThreadSafeStore: the factory runs once per key, and every caller, even racing
 * ones, gets the same stored value.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json.Utilities;
using Xunit;

namespace MelleVel.Tests
{
	public class ThreadSafeStoreTests
	{
		[Fact]
		public void KeepsOneValuePerKey()
		{
			var calls = 0;
			var store = new ThreadSafeStore<string, object>(key => { calls++; return new object(); });
			var first = store.Get("a");
			Assert.Same(first, store.Get("a"));
			Assert.NotSame(first, store.Get("b"));
			Assert.Equal(2, calls);
		}

		[Fact]
		public void RacingCallersAllGetTheFirstStoredValue()
		{
			// The barrier releases all eight tasks together and the slow factory widens the
			// window, so several tasks may build a value for the same key before one is stored.
			var start = new Barrier(8);
			var store = new ThreadSafeStore<int, object>(key => { Thread.Sleep(10); return new object(); });
			var results = Enumerable.Range(0, 8).Select(_ => Task.Run(() => { start.SignalAndWait(); return store.Get(1); })).ToArray();
			Task.WaitAll(results);
			Assert.All(results, r => Assert.Same(results[0].Result, r.Result));
			Assert.Same(results[0].Result, store.Get(1));
		}
	}
}
