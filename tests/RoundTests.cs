/*
 * Plays whole rounds through the host: each test types lines to reach a round, moves characters by
 * hand, runs frames with Program.Step and reads the shown line, the scene's components and the
 * printed lines. Characters collects the round's characters through one huge overlap circle,
 * Spread parks them far apart so that only contacts a test makes happen, and Near compares
 * positions within a tolerance. The numbers rest on Time.deltaTime being 1/60, so 60 frames make
 * one second.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
    // By colour, in CharacterColor order: the materials' names and the health colours.
    static readonly string[] materials = { "red", "blue", "green", "yellow" };
    /// <summary>
    /// Colour order must match materials and the CharacterColor values, since tests index both with
    /// (int)characterColor.
    /// </summary>
    static readonly Color[] colours = { Color.red, Color.blue, Color.green, Color.yellow };

    /// <summary>
    /// The round's characters, in the order GameController spawned them.
    /// </summary>
    static Character[] Characters()
    {
        // A radius of 1e6 covers every place, including the parked ones up to x = 4400; obstacles
        // have no Character and are dropped by the null filter.
        return Physics2D.OverlapCircleAll(Vector3.zero, 1e6f).Select(c => c.GetComponent<Character>()).Where(c => c != null).ToArray();
    }

    /// <summary>
    /// Puts each character far from the others and from the obstacles, so that no contact happens
    /// unless a test makes one.
    /// </summary>
    static Character[] Spread()
    {
        Character[] characters = Characters();
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i].transform.position = Away(i);
        }
        return characters;
    }

    static Vector3 Away(int i)
    {
        // 400 apart and 400 up keeps any two characters and the obstacles far beyond a contact
        // distance of 1 or 1.5.
        return new Vector3(400 * i, 400, 0);
    }

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True(Math.Abs(expected.x - actual.x) < tolerance && Math.Abs(expected.y - actual.y) < tolerance, $"expected ({expected.x}, {expected.y}), was ({actual.x}, {actual.y})");
    }

    [Fact]
    public void SpaceSpawnsAQuarterOfEachColourWithTheSeatsLastWearingTheirPicks()
    {
        string[] shown = Typing.Type("Space", "W", "D", "D", "S", "I", "Space");
        Assert.Equal("Gameplay round: time 60.00 red 3 blue 3 green 3 yellow 3 volumes 0.00 0.00 0.00 0.00", shown.Last());
        Assert.False(GameController.Instance.readyPanel.activeSelf);
        Character[] characters = Characters();
        Assert.Equal(12, characters.Length);
        Character.Player[] seats = { Character.Player.Player1, Character.Player.Com2, Character.Player.Com3, Character.Player.Com4 };
        string[] picks = { "Character3", "Character1", "Character2", "Character4" };
        // Three characters per colour in spawn order, each colour's third one being its seat: i =
        // 5 gives quarter 1, blue, an NPC; i = 8 gives green, Com3.
        for (int i = 0; i < 12; i++)
        {
            Character character = characters[i];
            int quarter = i / 3;
            Assert.Equal((Character.CharacterColor)quarter, character.characterColor);
            Assert.Equal(i % 3 == 2 ? seats[quarter] : Character.Player.NPC, character.player);
            Assert.Equal(materials[quarter], character.GetComponent<MeshRenderer>().material.name);
            Assert.Equal(picks[quarter] + " animation", character.GetComponentInChildren<Animator>().runtimeAnimatorController.name);
            Assert.Equal(colours[quarter], character.GetComponentInChildren<SpriteRenderer>().color);
            Vector3 place = character.transform.position;
            Assert.InRange(place.x, -8, 8);
            Assert.InRange(place.y, -5.25f, 3.75f);
        }
        Assert.Equal(picks.Select(pick => pick + " song"), winsoundplayer.Instance.childas.Select(track => track.clip.name));
    }

    [Fact]
    public void EachHumanSeatMovesByItsKeys()
    {
        Typing.Type("Space", "W I UpArrow Keypad8", "S", "L", "K", "RightArrow", "RightArrow", "DownArrow", "Keypad4", "Keypad5", "Space");
        // The Player1 to Player4 values come before Player4's end of the enum, so this keeps the
        // human seats and orders them by seat.
        Character[] seats = Characters().Where(c => c.player <= Character.Player.Player4).OrderBy(c => c.player).ToArray();
        Vector3[] before = seats.Select(c => c.transform.position).ToArray();
        // 30 frames at speed 3 and 1/60 s per frame move 3 × 30 / 60 = 1.5 units: W up, J left,
        // DownArrow down, Keypad6 right.
        Program.Step("W J DownArrow Keypad6 30");
        Near(before[0] + new Vector3(0, 1.5f, 0), seats[0].transform.position);
        Near(before[1] + new Vector3(-1.5f, 0, 0), seats[1].transform.position);
        Near(before[2] + new Vector3(0, -1.5f, 0), seats[2].transform.position);
        Near(before[3] + new Vector3(1.5f, 0, 0), seats[3].transform.position);
    }

    [Fact]
    public void ComSeatsChaseARivalWithinRadiusThree()
    {
        Typing.Type("Space", "Space");
        Character[] characters = Spread();
        // Indexes 2, 5, 8 and 11 are the seats, Com1 to Com4 here, since no seat joined.
        characters[2].transform.position = new Vector3(0, 0, 0);
        characters[5].transform.position = new Vector3(2, 0, 0);
        characters[8].transform.position = new Vector3(100, 0, 0);
        characters[11].transform.position = new Vector3(103.5f, 0, 0);
        // In 10 frames each Com moves 3 × 10 / 60 = 0.5: seats 2 apart meet halfway (0 → 0.5, 2 →
        // 1.5), seats 3.5 apart stay put.
        Program.Step("10");
        Near(new Vector3(0.5f, 0, 0), characters[2].transform.position);
        Near(new Vector3(1.5f, 0, 0), characters[5].transform.position);
        Near(new Vector3(100, 0, 0), characters[8].transform.position);
        Near(new Vector3(103.5f, 0, 0), characters[11].transform.position);
    }

    [Fact]
    public void NpcsWalkAtTheirSpeed()
    {
        Typing.Type("Space", "Space");
        Character npc = Spread()[0];
        Program.Step("30");
        Vector3 walked = npc.transform.position - Away(0);
        Assert.Equal(1.5, Math.Sqrt(walked.x * walked.x + walked.y * walked.y), 3);
    }

    [Fact]
    public void EachContactCostsOneHpAndTheFourthTakesTheOthersColour()
    {
        Typing.Type("Space", "Space");
        Character[] characters = Spread();
        // One frame at the parked places, so no pair still counts as touching from the spawn
        // places; hp is read from the health sprite's index plus one.
        Program.Step("");
        Character hit = characters[0];
        SpriteRenderer health = hit.GetComponentInChildren<SpriteRenderer>();
        int hp = Array.IndexOf(hit.health, health.sprite) + 1;
        // Characters 3 and 4 are blue and 6 and 7 green; from full HP, 4 → 3 → 2 → 1 → 0, the
        // fourth contact comes from character 7 and turns the red one green.
        foreach (int other in new[] { 3, 4, 6, 7 })
        {
            Character.CharacterColor otherColour = characters[other].characterColor;
            // 0.5 apart is under the sum of radii, 1, so this frame gives a new contact; moving
            // away for a frame makes the next one new again.
            characters[other].transform.position = hit.transform.position + new Vector3(0.5f, 0, 0);
            Program.Step("");
            characters[other].transform.position = Away(other);
            Program.Step("");
            hp--;
            if (hp == 0)
            {
                int colour = (int)otherColour;
                Assert.Equal(otherColour, hit.characterColor);
                Assert.Equal(materials[colour], hit.GetComponent<MeshRenderer>().material.name);
                Assert.Equal($"Character{colour + 1} animation", hit.GetComponentInChildren<Animator>().runtimeAnimatorController.name);
                Assert.Equal(colours[colour], health.color);
                Assert.Same(hit.health[3], health.sprite);
                break;
            }
            Assert.Equal(Character.CharacterColor.Red, hit.characterColor);
            Assert.Same(hit.health[hp - 1], health.sprite);
        }
        Assert.Equal(0, hp);
        Assert.Equal(0, health.transform.eulerAngles.z);
    }

    [Fact]
    public void TheLeadingColoursTrackRisesAndTheOthersSettleAllStartingTogether()
    {
        Typing.Type("Space", "Space");
        Character[] characters = Spread();
        Assert.EndsWith("volumes 0.00 0.00 0.00 0.00", Program.Step("30"));
        // Recolouring one red character gives red 2 and blue 4, so blue leads the count.
        characters[0].characterColor = Character.CharacterColor.Blue;
        Assert.EndsWith("red 2 blue 4 green 3 yellow 3 volumes 0.20 0.30 0.20 0.20", Program.Step("60"));
        Assert.All(winsoundplayer.Instance.childas, track => Assert.True(track.isPlaying));
        // The four songs start together, in track order, once the volumes rise above zero.
        Assert.Equal(new[] { "sound: Character1 song", "sound: Character2 song", "sound: Character3 song", "sound: Character4 song" }, Typing.Printed.TakeLast(4));
        Assert.EndsWith("volumes 0.20 1.00 0.20 0.20", Program.Step("180"));
        characters[3].characterColor = Character.CharacterColor.Red;
        // A four-way tie leaves the volumes as they were.
        Assert.EndsWith("red 3 blue 3 green 3 yellow 3 volumes 0.20 1.00 0.20 0.20", Program.Step("60"));
    }

    [Fact]
    public void ASweepEndsTheRoundThatFrameWithTheWinnersFinalSong()
    {
        Typing.Type("Space", "Space");
        foreach (Character character in Spread())
        {
            character.characterColor = Character.CharacterColor.Yellow;
        }
        // With every character yellow, the round ends in the very next frame, before any time is
        // taken off.
        Assert.Equal("Gameplay over: winner Yellow [Com1 Com2 Com3 Com4]", Program.Step(""));
        Assert.Equal(60, GameController.Instance.TimeRemain);
        Assert.True(GameController.Instance.gameoverPanel.activeSelf);
        Assert.Equal(new[] { "sound: Character4 final song", "Yellow Win" }, Typing.Printed.TakeLast(2));
    }

    [Fact]
    public void TheTimerEndsTheRoundAndATieIsADrawWithNoWinners()
    {
        Typing.Type("Space", "Space");
        Spread();
        // 3500 frames are 58.33 s, so 60 − 58.33 = 1.67 remain; 101 more run past 60 s, and 3 of
        // each colour ends as a draw.
        Assert.StartsWith("Gameplay round: time 1.67 red 3 blue 3 green 3 yellow 3", Program.Step("3500"));
        Assert.Equal("Gameplay over: winner Blank []", Program.Step("101"));
        Assert.Equal(0, GameController.Instance.TimeRemain);
        Assert.Equal("Draw", Typing.Printed.Last());
    }

    [Fact]
    public void AfterARoundSpaceAndPlayAgainReloadGameplayAndReturnLoadsTheTitle()
    {
        // PlayAgain is refused before a round ends, because the game-over panel is hidden.
        Assert.Equal("unknown key or button: PlayAgain", Typing.Type("Space", "PlayAgain").Last());
        foreach (string again in new[] { "Space", "PlayAgain" })
        {
            Program.Step("Space");
            GameController round = GameController.Instance;
            // 3601 frames, one more than the 3600 of 60 s, end the round, which shows the panel.
            Program.Step("3601");
            // The reload happens at the end of this line's frame, so it reports only the scene
            // name; the next empty line shows a fresh join screen.
            Assert.Equal("Gameplay", Program.Step(again));
            Assert.NotSame(round, GameController.Instance);
            Assert.Equal("Gameplay join: | Player1 '' empty sprite | Player2 '' empty sprite | Player3 '' empty sprite | Player4 '' empty sprite", Program.Step(""));
            Assert.Equal(-1, colorinformation.Instance.redIndex);
        }
        Program.Step("Space");
        Program.Step("3601");
        Assert.Equal("Title", Program.Step("Return"));
        Assert.Equal(new[] { "Play again button clicked", "Return button clicked" }, Typing.Printed.Where(line => line.EndsWith("clicked")));
    }
}
