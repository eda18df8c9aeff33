// The start: plays the engine's part for the level. It loads the level, then reads one command a
// line on standard input and prints a status line after each:
//   a number      run that many seconds of frames
//   Escape        press that key
//   show NAME     activate the object NAME, as a scene button that opens an offer panel does
//   any other     call the LevelHandler method of that name, as its button does
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

string[] shown = { "HUD", "Nitro", "Fire", "Gun", "NitroFiller", "Background", "Pause", "Complete", "Next", "Failed", "Score", "GunOffer", "NitroOffer" };

string Status()
{
	var status = $"level {Application.loadedLevel} | time {Time.timeScale}";
	var handler = GameObject.Find("LevelHandler")?.GetComponent<LevelHandler>();
	if (handler == null) return status;
	var car = handler.myCar.transform;
	var score = handler.GetComponent<ScoreScript>();
	return status + $" | car {car.position} z {car.rotation.eulerAngles.z:F1} | health {car.GetComponent<PlayerHealth>().healthValue:F2}"
		+ $" | bullets {handler.bulletImage.fillAmount:F2} | nitro {handler.nitrofiller.GetComponent<Image>().fillAmount:F2}"
		+ $" | shown {string.Join(",", shown.Where(name => Level.objects[name].activeInHierarchy))}"
		+ $" | score {score.totalZombiesKilledLabel.text}/{score.bonusesLabel.text}/{score.totalPointsLabel.text}"
		+ $" | msg {Level.objects["msg"].GetComponent<Text>().text}";
}

Level.Load();
Host.Step();
Console.WriteLine(Status());
for (string line; (line = Console.ReadLine()) != null;)
{
	var command = line.Trim();
	var handler = GameObject.Find("LevelHandler")?.GetComponent<LevelHandler>();
	var method = typeof(LevelHandler).GetMethod(command);
	if (float.TryParse(command, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) Host.Run(seconds);
	else if (command == "Escape")
	{
		Host.Press(KeyCode.Escape);
		Host.Step();
	}
	else if (command.StartsWith("show ") && Level.objects.TryGetValue(command.Substring(5), out var target)) target.SetActive(true);
	else if (handler != null && method != null) method.Invoke(handler, command == "nitro" ? new object[] { Level.objects["Nitro"] } : null);
	else Console.WriteLine("unknown command: " + command);
	Console.WriteLine(Status());
}
