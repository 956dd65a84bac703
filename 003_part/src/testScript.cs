using System;
using Boo.Lang.Runtime;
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
        array = (int[])LapCount.Clone();
        pos = SortPositionByLap(array);
    }

    public virtual string[] SortPositionByLap(int[] array)
    {
        pos = (string[])position.Clone();
        int num = array.Length;
        for (int i = 0; i < num; i = checked(i + 1))
        {
            int num2 = 0;
            int num3 = checked(num - 2);
            for (int j = num2; j <= num3; j = checked(j + 1))
            {
                if (array[j] >= array[checked(j + 1)])
                {
                    continue;
                }

                int num4 = array[checked(j + 1)];
                string text = pos[checked(j + 1)];
                array[checked(j + 1)] = array[j];
                pos[checked(j + 1)] = pos[j];
                array[j] = num4;
                pos[j] = text;
            }
        }

        SortPositionByLastCheckPoint(array);
        return pos;
    }

    public virtual void SortPositionByLastCheckPoint(int[] array)
    {
        int num = 0;
        int num2 = checked(array.Length - 1);
        for (int i = num; i <= num2; i = checked(i + 1))
        {
            int num3 = 0;
            int num4 = checked(array.Length - 2);
            for (int j = num3; j <= num4; j = checked(j + 1))
            {
                if (array[j] == array[checked(j + 1)] &&
                    UnityBuiltins.parseInt(LastCheckPoint[checked(UnityBuiltins.parseInt(pos[j]) - 1)]) <
                    UnityBuiltins.parseInt(LastCheckPoint[checked(UnityBuiltins.parseInt(pos[checked(j + 1)]) - 1)]))
                {
                    string text = pos[j];
                    pos[j] = pos[checked(j + 1)];
                    pos[checked(j + 1)] = text;
                }
            }
        }

        SortPositionByDistance(array);
    }

    public virtual void SortPositionByDistance(int[] array)
    {
        int num = 0;
        int num2 = checked(array.Length - 1);
        for (int i = num; i <= num2; i = checked(i + 1))
        {
            int num3 = 0;
            int num4 = checked(array.Length - 2);
            for (int j = num3; j <= num4; j = checked(j + 1))
            {
                if (array[j] != array[checked(j + 1)] || LastCheckPoint[checked(UnityBuiltins.parseInt(pos[j]) - 1)] !=
                    LastCheckPoint[checked(UnityBuiltins.parseInt(pos[checked(j + 1)]) - 1)])
                {
                    continue;
                }

                Debug.Log(RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition(array[j], "+++++++++"),
                    array[checked(j + 1)]));
                Debug.Log(RuntimeServices.op_Addition(
                    RuntimeServices.op_Addition(LastCheckPoint[checked(UnityBuiltins.parseInt(pos[j]) - 1)],
                        "++++++++++"),
                    LastCheckPoint[checked(UnityBuiltins.parseInt(pos[checked(j + 1)]) - 1)]));
                Debug.Log(j);
                if (Dis[checked(UnityBuiltins.parseInt(pos[j]) - 1)] <=
                    Dis[checked(UnityBuiltins.parseInt(pos[checked(j + 1)]) - 1)])
                {
                    continue;
                }

                string text = pos[j];
                pos[j] = pos[checked(j + 1)];
                pos[checked(j + 1)] = text;
            }
        }
    }

    public virtual void OnGUI()
    {
        Rect screenRect = new Rect(Screen.width / 2, 100, 200, 30);
        if (GUI.Button(screenRect, "Cal Pos"))
        {
            CalculatePosition();
        }

        positionName = GetNameByPosition();
        GUI.Label(new Rect(200, 120, 200, 20), RuntimeServices.op_Addition("1st :", positionName[0]));
        GUI.Label(new Rect(200, 130, 200, 20), RuntimeServices.op_Addition("2nd :", positionName[1]));
        GUI.Label(new Rect(200, 140, 200, 20), RuntimeServices.op_Addition("3rd :", positionName[2]));
        GUI.Label(new Rect(200, 150, 200, 20), RuntimeServices.op_Addition("4th :", positionName[3]));
    }

    public virtual string[] GetNameByPosition()
    {
        string[] array = new string[4];
        int num = 0;
        int num2 = checked(pos.Length - 1);
        for (int i = num; i <= num2; i = checked(i + 1))
        {
            array[i] = string.Empty;
        }

        for (int i = 0; i < 4; i = checked(i + 1))
        {
            array[i] = Name[checked(UnityBuiltins.parseInt(pos[i]) - 1)];
        }

        return array;
    }
}
