/*
 * Drives the stage through the engine stubs: xUnit builds a fresh 800 by 600 Stage for each test
 * and routes stderr into a string, so Debug.Log text can be asserted. Tests advance 0.02 s frames
 * and check positions, panels, cameras and the active scene. Parallel runs are off because engine,
 * input, time and the controller instance are static.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
    private readonly Stage stage = new(800, 600);
    private readonly StringWriter log = new();

    public JobTests() => Console.SetError(log);

    private Vector3 Player => stage.player.transform.position;

    private void Play(string words, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            stage.Play(words);
        }
    }

    [Fact]
    public void HorizontalAxisMovesThePlayerAlongX()
    {
        Play("right", 10);
        Play("left", 4);
        // Six net frames right at 0.02 s each give 0.6, a speed of 5 per second.
        Assert.Equal(0.6f, Player.x, 4);
        Assert.Equal((0f, 0f), (Player.y, Player.z));
    }

    [Fact]
    public void DashMovesAtDashSpeedForHalfASecondThenWaitsForTheCooldown()
    {
        Play("dash", 1);
        Play("right", 10);
        Assert.Equal(3f, Player.x, 4);
        // The dash frame plus 24 more keep the effect on through 0.5 s and the 26th frame turns it
        // off; a dash on frame 27 is refused, one on frame 103 is accepted.
        Play("", 14);
        Assert.True(stage.dashEffect.activeSelf);
        Play("", 1);
        Assert.False(stage.dashEffect.activeSelf);
        Play("dash", 1);
        Assert.False(stage.dashEffect.activeSelf);
        Play("", 75);
        Play("dash", 1);
        Assert.True(stage.dashEffect.activeSelf);
    }

    [Fact]
    public void JumpThrowsThePlayerUpOnceFromTheGroundAndItLands()
    {
        Play("", 2);
        Input.Press("Jump");
        // A 0.01 s frame runs Update but no fixed step (0.04 + 0.02 > 0.05), so the next assert
        // checks that a jump seen only in Update still lifts the player.
        Engine.Frame(0.01f);
        Play("", 1);
        Assert.True(Player.y > 0f);
        float peak = 0f;
        for (int i = 0; i < 60; i++)
        {
            stage.Play("jump");
            peak = Math.Max(peak, Player.y);
        }
        Assert.InRange(peak, 4.5f, 5.5f);
        Play("", 60);
        // Exactly 0 because Step snaps a falling body onto the ground's top.
        Assert.Equal(0f, Player.y);
    }

    [Fact]
    public void ObstacleStopsThePlayerAndRestartLetsPlayGoOn()
    {
        Play("right", 60);
        Rigidbody body = stage.player.GetComponent<Rigidbody>();
        Assert.True(stage.gameOverUI.activeSelf);
        Assert.Equal((0f, false), (body.velocity.y, body.useGravity));
        float x = Player.x;
        Play("left", 5);
        Assert.Equal(x, Player.x);
        Play("click", 1);
        Assert.False(stage.gameOverUI.activeSelf);
        Play("left", 5);
        Assert.Equal(x - 0.5f, Player.x, 4);
    }

    [Fact]
    public void NoGameOverWhileThePlayerDoesNotTouchTheTaggedObjects()
    {
        // 38 frames at 0.1 stop at x 3.8, box edge 4.3 short of the obstacle's 4.5; 76 back reach
        // -3.8, edge -4.3 short of the trap's -4.5.
        Play("right", 38);
        Play("left", 76);
        Assert.False(stage.gameOverUI.activeSelf);
    }

    [Fact]
    public void TheBallJumpsAgainOnEveryLanding()
    {
        Play("", 350);
        Assert.True(stage.ball.transform.position.y > 1f);
    }

    [Fact]
    public void CameraTakesThePlayersXAndKeepsItsYAndZ()
    {
        Play("right", 20);
        Vector3 camera = stage.mainCamera.transform.position;
        Assert.Equal((Player.x, 2f, -10f), (camera.x, camera.y, camera.z));
    }

    [Fact]
    public void GoalShowsTheNextStagePanelAndItsButtonLoadsGameScene2()
    {
        Play("", 2);
        Play("right jump", 1);
        stage.player.GetComponent<Rigidbody>().angularVelocity.z = 1f;
        // With the jump frame, 116 frames at 0.1 reach x 11.6, whose box 11.1 to 12.1 overlaps the
        // goal's 11.5 to 12.5; the spin set above must be cleared there.
        Play("right", 115);
        Assert.True(stage.nextStageUI.activeSelf);
        Assert.Equal(0f, stage.player.GetComponent<Rigidbody>().angularVelocity.z);
        Assert.Contains("다음 스테이지!", log.ToString());
        Play("click", 1);
        Assert.Equal("GameScene2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WoodTrapShowsGameOverRestartHidesItAndASecondControllerGoes()
    {
        Play("left", 45);
        Assert.True(stage.gameOverUI.activeSelf);
        Assert.Contains("게임 오버!", log.ToString());
        stage.restartButton.onClick.Invoke();
        Assert.False(stage.gameOverUI.activeSelf);

        GameController first = GameController.Instance;
        GameObject second = new("GameController");
        // The second controller's Awake runs inside AddComponent, so its outcome is settled before
        // the asserts.
        second.AddComponent<GameController>();
        Assert.Same(first, GameController.Instance);
        Assert.DoesNotContain(second, Engine.objects);
    }

    [Fact]
    public void WideScreenNarrowsTheCamerasAndBarsTheSides()
    {
        Stage wide = new(1920, 1080);
        // 16:9 is wider than 4:3, so the main view keeps (4/3)/(16/9) = 0.75 of the width, leaving
        // 0.125 bars at each side.
        Assert.Equal(new[] { "Main Camera (0.125, 0, 0.75, 1)", "BackScissor(Clone) (0, 0, 0.125, 1)", "BackScissor(Clone) (0.875, 0, 0.125, 1)" }, Stage.Cameras());
        Assert.All(Camera.allCameras.Skip(1), c => Assert.Same(wide.fixer.transform, c.transform.parent));
    }

    [Fact]
    public void ExactFourToThreeIsLeftAloneAndTallScreenBarsBottomAndTop()
    {
        Assert.Equal(new[] { "Main Camera (0, 0, 1, 1)" }, Stage.Cameras());
        // A new Stage clears the engine; at 600 by 800 the view keeps 0.75/(4/3) = 0.5625 of the
        // height, printed 0.563, with bars of 0.21875, printed 0.219.
        new Stage(600, 800);
        Assert.Equal(new[] { "Main Camera (0, 0.219, 1, 0.563)", "BackScissor(Clone) (0, 0, 1, 0.219)", "BackScissor(Clone) (0, 0.781, 1, 0.219)" }, Stage.Cameras());
    }
}
