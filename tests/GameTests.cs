/*
 * Drives the game through Play.Type as the console loop does and reads results back from
 * Play.Shown and Play.Board. Each test gets a fresh scene from the constructor, and Pairs groups
 * the twelve board positions by getID so tests find matching cards wherever the deal put them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    public GameTests()
    {
        Engine.scenes.Add(Play.BuildScene);
        UnityEngine.SceneManagement.SceneManager.LoadScene(0);
        // Two frames run so scripts start before the first click.
        Play.Type("");
    }

    static void Click(int number) => Play.Type(number.ToString());

    static bool Up(int number) => Play.Shown(number) != "back";

    static int[][] Pairs() => Enumerable.Range(1, 12).GroupBy(n => Play.Cards()[n - 1].getID()).Select(g => g.ToArray()).ToArray();

    [Fact]
    public void DealsTwelveCardsFaceDown()
    {
        Assert.DoesNotContain(Enumerable.Range(1, 12), Up);
        Assert.Equal(6, Pairs().Length);
        Assert.EndsWith("Score: 0  Step: 0", Play.Board());
    }

    [Fact]
    public void PairStaysUpAndMismatchTurnsBackAfterHalfASecond()
    {
        int[][] pairs = Pairs();
        Click(pairs[0][0]);
        Click(pairs[0][1]);
        Click(pairs[1][0]);
        Click(pairs[2][0]);
        Assert.True(Up(pairs[2][0]));
        // After four clicks the step reads 2, so the test expects one step per two clicks.
        Assert.Contains("Score: 1  Step: 2", Play.Board());
        // Engine resumes a routine only once DateTime.Now reaches its due time, so the test waits
        // in real time before the next frame.
        System.Threading.Thread.Sleep(500);
        Play.Type("");
        Assert.True(Up(pairs[0][1]) && !Up(pairs[1][0]) && !Up(pairs[2][0]));
    }

    [Fact]
    public void SixthPairShowsVictory()
    {
        foreach (int[] pair in Pairs())
        {
            Assert.DoesNotContain("Victory", Play.Board());
            Click(pair[0]);
            Click(pair[1]);
        }
        Assert.Contains("Victory", Play.Board());
    }

    [Fact]
    public void RestartDealsAgain()
    {
        Click(Pairs()[0][0]);
        Click(Pairs()[0][1]);
        Play.Type("r");
        DealsTwelveCardsFaceDown();
    }

    [Fact]
    public void EscapeQuits()
    {
        Play.Type("esc");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ClickShowsTheFaceAndIgnoresCardsUpOrMatchedAndAThirdCard()
    {
        int[][] pairs = Pairs();
        Click(pairs[0][0]);
        Assert.True(Up(pairs[0][0]));
        Click(pairs[0][0]);
        Click(pairs[0][1]);
        Click(pairs[0][1]);
        Click(pairs[1][0]);
        Click(pairs[2][0]);
        // Two mismatched cards are still up here, so this third card must stay down.
        Click(pairs[3][0]);
        Assert.False(Up(pairs[3][0]));
        Assert.Contains("Score: 1  Step: 2", Play.Board());
    }
}
