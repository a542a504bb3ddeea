/*
 * Checks the join screen by typing lines through Typing.Type, which gives back one shown line per
 * typed line, and by counting the printed sound lines in Typing.Printed. Each seat joins with its
 * up key, browses with its side keys and confirms with its down key, and the tests follow how the
 * name text, the sprite and the arrows change.
 */
using System.Linq;
using Xunit;

public class JoinScreenTests
{
    /// <summary>
    /// All four seats joined and still browsing, each on the first character.
    /// </summary>
    const string AllOnTheFirst = "Gameplay join: | Player1 'Character1' Character1 sprite arrows | Player2 'Character1' Character1 sprite arrows"
        + " | Player3 'Character1' Character1 sprite arrows | Player4 'Character1' Character1 sprite arrows";

    [Fact]
    public void SpaceOnTheTitleLoadsGameplay()
    {
        // W does nothing on the title; the Space line already reports Gameplay, because the scene
        // loads at the end of that line's frame.
        Assert.Equal(new[] { "Title", "Gameplay" }, Typing.Type("W", "Space"));
    }

    [Fact]
    public void EachSeatJoinsOnItsUpKeyShowingTheFirstCharacter()
    {
        Assert.Equal(AllOnTheFirst, Typing.Type("Space", "W I UpArrow Keypad8").Last());
        Assert.Equal(4, Typing.Printed.Count(line => line == "sound: join"));
    }

    [Fact]
    public void BrowsingWrapsBothWaysOnlyBetweenJoiningAndConfirming()
    {
        // Trace: D before joining changes nothing (shown[1]); A from the first character wraps to
        // Chicken (shown[3]); D from Chicken wraps back (shown[4]); after S confirms, D is ignored
        // (shown[7]). The selects are 4 + 4 + 1 = 9, so joining, confirming and ignored keys play
        // none.
        string[] shown = Typing.Type("Space", "D", "W I UpArrow Keypad8", "A J LeftArrow Keypad4", "D L RightArrow Keypad6", "D", "S", "D");
        Assert.Equal("Gameplay join: | Player1 '' empty sprite | Player2 '' empty sprite | Player3 '' empty sprite | Player4 '' empty sprite", shown[1]);
        Assert.Equal("Gameplay join: | Player1 'Chicken' chicken sprite arrows | Player2 'Chicken' chicken sprite arrows"
            + " | Player3 'Chicken' chicken sprite arrows | Player4 'Chicken' chicken sprite arrows", shown[3]);
        Assert.Equal(AllOnTheFirst, shown[4]);
        Assert.StartsWith("Gameplay join: | Player1 'Character2' Character2 sprite |", shown[7]);
        Assert.Equal(9, Typing.Printed.Count(line => line == "sound: select"));
    }

    [Fact]
    public void ConfirmingHidesTheArrowsAndIsRefusedForACharacterAnotherSeatHolds()
    {
        // Trace: S confirms Player1 on Character1, and K then fails for Player2, which is also on
        // Character1; L and K move Player2 to Character2 and confirm it. Player3 and Player4 both
        // reach Character2, where confirming fails, then Character3, where only Player3, the first
        // of the pair, gets it.
        string[] shown = Typing.Type("Space", "W I UpArrow Keypad8", "S", "K", "L", "K", "RightArrow Keypad6", "DownArrow Keypad5", "RightArrow Keypad6", "DownArrow Keypad5");
        Assert.StartsWith("Gameplay join: | Player1 'Character1' Character1 sprite | Player2 'Character1' Character1 sprite arrows |", shown[3]);
        Assert.EndsWith("| Player3 'Character2' Character2 sprite arrows | Player4 'Character2' Character2 sprite arrows", shown[7]);
        Assert.Equal("Gameplay join: | Player1 'Character1' Character1 sprite | Player2 'Character2' Character2 sprite"
            + " | Player3 'Character3' Character3 sprite | Player4 'Character3' Character3 sprite arrows", shown.Last());
        // The 4 joins and the 3 successful confirms each print "sound: join"; refused confirms
        // print nothing.
        Assert.Equal(7, Typing.Printed.Count(line => line == "sound: join"));
    }
}
