/*
 * Ranks four cars and shows their names in order on screen. Start fills parallel per-car arrays,
 * and pos holds car numbers as strings. The button runs a chain of sorts. Cars with more laps come
 * first. Equal laps are ordered by the higher LastCheckPoint, then equal laps and checkpoints by
 * the smaller Dis. Each stage rewrites pos in place. OnGUI rebuilds the names from pos on every
 * pass, so Start's order shows until the first click.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class testScript : MonoBehaviour
{
    public int[] LapCount;

    public string[] position;

    public int[] array;

    public string[] Name;

    public string[] positionName;

    public string[] pos;

    public string[] LastCheckPoint;

    public float[] Dis;

    public virtual void Update()
    {
        Do();
        // Do's three messages print within the same call, one after another, on every frame.
        print("This is printed immediately");
    }

    public virtual void Do()
    {
        print("Do now");
        print("Do now1");
        print("Do 2 seconds later");
    }

    public virtual void Start()
    {
        // These tables are indexed by car number minus one, so pos and position must hold the
        // numbers 1 to 4 as strings.
        LastCheckPoint = new string[4]
        {
            "0",
            "0",
            "0",
            "0"
        };
        Dis = new float[4] { 0f, 0f, 0f, 0f };
        position = new string[4]
        {
            "1",
            "2",
            "3",
            "4"
        };
        pos = new string[4]
        {
            "1",
            "2",
            "3",
            "4"
        };
        // With these laps, a click gives pos 4,1,3,2, shown as User Car, AI_Car1, AI_Car3,
        // AI_Car2.
        LapCount = new int[4] { 3, 2, 3, 4 };
        array = new int[4];
        Name = new string[4]
        {
            "AI_Car1",
            "AI_Car2",
            "AI_Car3",
            "User Car"
        };
    }

    public virtual void CalculatePosition()
    {
        // The sort mutates its argument, so a copy keeps LapCount intact, and pos restarts from
        // position, so repeated clicks give the same result.
        array = (int[])LapCount.Clone();
        pos = SortPositionByLap(array);
    }

    public virtual string[] SortPositionByLap(int[] array)
    {
        pos = (string[])position.Clone();
        for (int i = 0; i < array.Length; i++)
        {
            for (int j = 0; j < array.Length - 1; j++)
            {
                // A pair stays put when the left car has at least as many laps, so higher laps
                // move forward and ties keep their order: [3,2,3,4] ends as [4,3,3,2].
                if (array[j] >= array[j + 1])
                {
                    continue;
                }

                int swapLaps = array[j + 1];
                string swapPos = pos[j + 1];
                array[j + 1] = array[j];
                pos[j + 1] = pos[j];
                array[j] = swapLaps;
                pos[j] = swapPos;
            }
        }

        SortPositionByLastCheckPoint(array);
        return pos;
    }

    public virtual void SortPositionByLastCheckPoint(int[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            for (int j = 0; j < array.Length - 1; j++)
            {
                // This runs after the lap sort, so only neighbours with equal laps swap, putting
                // the larger parsed checkpoint first; array is not reordered here.
                if (array[j] == array[j + 1] &&
                    UnityBuiltins.parseInt(LastCheckPoint[UnityBuiltins.parseInt(pos[j]) - 1]) <
                    UnityBuiltins.parseInt(LastCheckPoint[UnityBuiltins.parseInt(pos[j + 1]) - 1]))
                {
                    string swapPos = pos[j];
                    pos[j] = pos[j + 1];
                    pos[j + 1] = swapPos;
                }
            }
        }

        SortPositionByDistance(array);
    }

    public virtual void SortPositionByDistance(int[] array)
    {
        for (int i = 0; i < array.Length; i++)
        {
            for (int j = 0; j < array.Length - 1; j++)
            {
                // Checkpoints are compared as strings here, not as parsed numbers.
                if (array[j] != array[j + 1] || LastCheckPoint[UnityBuiltins.parseInt(pos[j]) - 1] !=
                    LastCheckPoint[UnityBuiltins.parseInt(pos[j + 1]) - 1])
                {
                    continue;
                }

                Debug.Log(array[j] + "+++++++++" + array[j + 1]);
                Debug.Log(LastCheckPoint[UnityBuiltins.parseInt(pos[j]) - 1] + "++++++++++" +
                    LastCheckPoint[UnityBuiltins.parseInt(pos[j + 1]) - 1]);
                Debug.Log(j);
                // Among full ties, the car with the smaller Dis stays ahead, and equal distances
                // keep their order.
                if (Dis[UnityBuiltins.parseInt(pos[j]) - 1] <=
                    Dis[UnityBuiltins.parseInt(pos[j + 1]) - 1])
                {
                    continue;
                }

                string swapPos = pos[j];
                pos[j] = pos[j + 1];
                pos[j + 1] = swapPos;
            }
        }
    }

    public virtual void OnGUI()
    {
        // The button's left edge, not its centre, sits at half the screen width.
        Rect screenRect = new Rect(Screen.width / 2, 100, 200, 30);
        if (GUI.Button(screenRect, "Cal Pos"))
        {
            CalculatePosition();
        }

        positionName = GetNameByPosition();
        GUI.Label(new Rect(200, 120, 200, 20), "1st :" + positionName[0]);
        GUI.Label(new Rect(200, 130, 200, 20), "2nd :" + positionName[1]);
        GUI.Label(new Rect(200, 140, 200, 20), "3rd :" + positionName[2]);
        GUI.Label(new Rect(200, 150, 200, 20), "4th :" + positionName[3]);
    }

    public virtual string[] GetNameByPosition()
    {
        string[] names = new string[4];
        for (int i = 0; i < pos.Length; i++)
        {
            names[i] = string.Empty;
        }

        for (int i = 0; i < 4; i++)
        {
            // Turns each 1-based car number in pos back into its entry in Name.
            names[i] = Name[UnityBuiltins.parseInt(pos[i]) - 1];
        }

        return names;
    }
}
