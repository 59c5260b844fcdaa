// The start: builds the scenes, loads "menu" and plays the engine's part for input and output, one
// command a line on standard input until quit or the end of input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        SceneManager.LoadScene("menu");
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Run(line);
        Application.Quit();
    }

    public static void Run(string line)
    {
        string[] args = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (args.Length == 0 ? "" : args[0])
            {
                case "":
                    break;
                case "click":
                    Click(args[1]);
                    break;
                case "frames":
                    for (int i = int.Parse(args[1]); i > 0; i--)
                        Engine.Step();
                    Console.WriteLine("frame " + Time.frameCount);
                    break;
                case "show":
                    Show(args.Length > 1 ? args[1] : null);
                    break;
                case "cars":
                    Cars();
                    break;
                case "ram":
                    Ram(int.Parse(args[1]), int.Parse(args[2]), float.Parse(args[3], CultureInfo.InvariantCulture));
                    break;
                case "fall":
                    Fall(int.Parse(args[1]));
                    break;
                case "context":
                    Context(args[1], args[2]);
                    break;
                default:
                    Console.WriteLine("unknown command: " + args[0]);
                    break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentOutOfRangeException || e is FormatException || e is InvalidOperationException)
        {
            Console.WriteLine("can't run \"" + line + "\": " + e.Message);
        }
    }

    static void Click(string name)
    {
        Button button = GameObject.Find(name)?.GetComponent<Button>();
        if (button == null)
        {
            Console.WriteLine("no active button " + name);
        }
        else if (!button.interactable)
        {
            Console.WriteLine(name + " can't be clicked");
        }
        else
        {
            Console.WriteLine("clicked " + name);
            button.onClick.Invoke();
        }
    }

    static void Show(string name)
    {
        foreach (GameObject go in new List<GameObject>(Engine.Objects))
        {
            if (name == null ? go.transform.parent == null : go == GameObject.Find(name))
                Show(go, 0);
        }
    }

    /// <summary>An active object and its active children, indented by depth, with the state of their UI.</summary>
    static void Show(GameObject go, int depth)
    {
        if (!go.activeInHierarchy)
            return;
        string line = new string(' ', 2 * depth) + go.name;
        Text text = go.GetComponent<Text>();
        if (text != null && text.enabled)
            line += " \"" + text.text + "\"";
        Slider slider = go.GetComponent<Slider>();
        if (slider != null)
            line += " " + slider.value + "/" + slider.maxValue;
        Button button = go.GetComponent<Button>();
        if (button != null)
            line += button.interactable ? " [interactable]" : " [not interactable]";
        Image image = go.GetComponent<Image>();
        if (image != null && image.enabled)
            line += " alpha " + image.color.a;
        Console.WriteLine(line);
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, depth + 1);
    }

    static List<CarInList> CarList()
    {
        if (GameManager.instance == null || !GameManager.instance.gameObject.activeInHierarchy)
            throw new InvalidOperationException("no mission is loaded");
        return GameManager.instance.carList;
    }

    static void Cars()
    {
        List<CarInList> list = CarList();
        for (int i = 0; i < list.Count; i++)
        {
            CarInList car = list[i];
            CarHP hp = car.carHP;
            RCCCarControllerV2 c = car.GO.GetComponent<RCCCarControllerV2>();
            RCCAICarController ai = car.GO.GetComponent<RCCAICarController>();
            Console.WriteLine(i + " " + car.GO.name + (car.isBot ? " bot" : " player") + " car " + car.id + " aggro " + car.aggro
                + " HP " + hp.curretHP + "/" + hp.maxHP + (hp.alive ? " alive" : " dead")
                + " at " + car.GO.transform.position + " velocity " + car.GO.GetComponent<Rigidbody>().velocity
                + " maxspeed " + c.maxspeed + " torque " + c.engineTorque + " downForce " + c.downForce + " brake " + c.brake
                + " steerAngle " + c.steerAngle + " wheel " + c.steeringWheelControl + " accelerometer " + c.useAccelerometerForSteer
                + (ai != null ? " target " + ai.target : ""));
        }
    }

    /// <summary>A's velocity becomes speed along its forward, B's zero, and A's trigger (child 0) meets B's body.</summary>
    static void Ram(int a, int b, float speed)
    {
        List<CarInList> list = CarList();
        GameObject attacker = list[a].GO;
        CarHP target = list[b].carHP;
        attacker.GetComponent<Rigidbody>().velocity = attacker.transform.rotation * Vector3.forward * speed;
        target.GetComponent<Rigidbody>().velocity = Vector3.zero;
        attacker.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter", target.GetComponent<Collider>());
        Console.WriteLine(a + " rams " + b + ": HP " + target.curretHP + "/" + target.maxHP);
    }

    static void Fall(int a)
    {
        CarHP car = CarList()[a].carHP;
        GameObject.Find("DeathZone").SendMessage("OnTriggerEnter", car.GetComponent<Collider>());
        Console.WriteLine(a + " fell: HP " + car.curretHP + "/" + car.maxHP);
    }

    /// <summary>Runs the [ContextMenu(item)] methods of the object's behaviours, as the inspector does.</summary>
    static void Context(string name, string item)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
            throw new InvalidOperationException("no active object " + name);
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo method in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (method.GetCustomAttribute<ContextMenu>()?.menuItem == item)
                {
                    method.Invoke(b, null);
                    Console.WriteLine("ran " + item + " on " + name);
                }
            }
        }
    }
}
