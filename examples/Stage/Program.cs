/*
 * Builds a Stage from the first two arguments (else 800 by 600), prints each camera's viewport,
 * then plays one frame per input line and prints the resulting state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// 호스트: 입력 한 줄에 한 프레임
Stage stage = args.Length > 1 ? new Stage(int.Parse(args[0]), int.Parse(args[1])) : new Stage(800, 600);
Console.WriteLine(string.Join("\n", Stage.Cameras()));
// Subscribed after the constructor's LoadScene(0), so only later loads are printed.
SceneManager.sceneLoaded += scene => Console.WriteLine($"loaded {scene.name}");

string line;
while ((line = Console.ReadLine()) != null)
{
    stage.Play(line.Trim());
    Vector3 player = stage.player.transform.position;
    string panels = string.Join(",", new[] { stage.gameOverUI, stage.nextStageUI }.Where(p => p.activeSelf).Select(p => p.name));
    Console.WriteLine($"t={Time.time:0.00} player=({player.x:0.00}, {player.y:0.00}) camera={stage.mainCamera.transform.position.x:0.00} ball={stage.ball.transform.position.y:0.00} dash={(stage.dashEffect.activeSelf ? "on" : "off")} panels={(panels == "" ? "none" : panels)} scene={SceneManager.GetActiveScene().name}");
}
