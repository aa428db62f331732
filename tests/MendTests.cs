/*
 * Registers a player named Alice with avatar Ava_3, starts the game again, and checks that the
 * first profile slot shows that name and sprite while slots two and three show their empty
 * markers.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	/// <summary>The faults mended in src, each seen through the job it broke.</summary>
	public class MendTests
	{
		[Fact]
		public void TheRegisteredPlayerShowsInTheFirstProfileSlot()
		{
			using var p = new Play().Start();
			p.Register("Alice", "Ava_3");
			p.Start().Do("wait 1");
			Assert.Equal("Alice", GameObject.Find("SlotName_1").GetComponent<Text>().text);
			Assert.Equal("Ava_3", GameObject.Find("SlotAva_1").GetComponent<Image>().sprite.name);
			Assert.Null(GameObject.Find("SlotAva_2"));
			Assert.NotNull(GameObject.Find("SlotEmpty_2"));
			Assert.NotNull(GameObject.Find("SlotEmpty_3"));
		}
	}
}
