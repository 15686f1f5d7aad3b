using Xunit;

public class MerchantTests
{
	[Fact]
	public void BuySplitSellReturnAndTooltip()
	{
		var s = new Session("merchant");

		s.Do("hover M1");
		Assert.Contains("One-Hand\t\t\t\t\tweapon\n10-20 Damage\t\tSpeed 1.5 \n(10 Damage per second)", s.Do("show Tooltip/Label"));

		// A right click buys: the merchant slot empties, the item lands in the first free slot.
		s.Do("rightclick M1");
		Assert.Contains("M1 sprite=emptyslot", s.Do("show Merchant"));
		Assert.Contains("I2 sprite=sword", s.Do("show Inventory"));

		// Shift+click on the potion opens the split window; two raises and confirm buy three.
		s.Do("click Misc");
		s.Do("hover M1");
		Assert.Contains("Health Potion\nRestores 50 health", s.Do("show Tooltip/Label"));
		s.Do("key shift");
		s.Do("click M1");
		Assert.DoesNotContain("[hidden]", s.Do("show SplitWindow"));
		s.Do("click More");
		s.Do("click More");
		s.Do("click Ok");
		Assert.Contains("Ok [hidden]", s.Do("show SplitWindow"));
		Assert.Contains("I3 sprite=potion\n    Count label=\"3\"", s.Do("show Inventory"));
		// A right click buys the potion itself: it joins the stack and the merchant's slot empties.
		s.Do("rightclick M1");
		Assert.Contains("I3 sprite=potion\n    Count label=\"4\"", s.Do("show Inventory"));
		Assert.Contains("M1 sprite=emptyslot", s.Do("show Merchant"));

		// Dropping the boots on a merchant slot sells them: the merchant's armour page shows them.
		s.Do("drag I1");
		s.Do("drop M3");
		Assert.Contains("M3 sprite=boots", s.Do("show Merchant"));
		Assert.Contains("I1 sprite=emptyslot", s.Do("show Inventory"));
		s.Do("hover M3");
		Assert.Contains("Leather Boots\nboots\n4 Armor\n+ 2Dexterity", s.Do("show Tooltip/Label"));

		// A drag that nothing takes goes back to its slot.
		s.Do("click Weapons");
		s.Do("drag M2");
		Assert.Contains("M2 sprite=emptyslot", s.Do("show Merchant"));
		s.Do("drop");
		Assert.Contains("M2 sprite=greataxe", s.Do("show Merchant"));
	}
}
