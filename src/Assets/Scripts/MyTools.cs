/*
 * Loads tab-separated text tables and parses them, and also writes text files and does a box
 * containment test. loadTxt prefers an external file under FrameworkInit.downPath and falls back
 * to a bundled Resources asset. splitToArrayString then drops the header line and splits rows into
 * cells. The cells are converted with getArrayInt, getArrayFloat or getAwards.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

public class MyTools {
    private static string text = string.Empty;

    public static string loadTxt(string fileName)
    {
        string data = string.Empty;
        Debug.Log("loadTxt=>" + FrameworkInit.downPath + fileName + ".txt");
        // External files are read with the ".txt" extension and are not trimmed. The Resources
        // fallback path omits the extension, as Resources.Load expects, and its text is trimmed.
        if (File.Exists(FrameworkInit.downPath + fileName + ".txt"))
        {
            data = LoadFileTxt(FrameworkInit.downPath + fileName + ".txt");
            Debug.Log(FrameworkInit.downPath + fileName + ".txt 外部读取完毕");
        }
        else
        {
            string resPath = "Data/" + fileName;

            TextAsset ta = (TextAsset)Resources.Load(resPath, typeof(TextAsset));
            data = ta.text.Trim();
            Debug.Log("fileName=/Resources/Data/" + fileName + ".txt 内部读取完毕");
        }

        return data;
    }

    /// <summary>
    /// 加载文本文件
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static string LoadFileTxt(string path)
    {
        string line = string.Empty;
        // Any exception leaves line at whatever it held, usually empty, so callers get a string
        // instead of an exception.
        try
        {
            StreamReader sr = null;
            sr = File.OpenText(path);
            line = sr.ReadToEnd();
            Debug.LogError("MyTools=>line = " + line);
            sr.Close();
            sr.Dispose();
        }
        catch (Exception)
        {
            Debug.LogError("MyTools=>LoadFileTxtErr = " + line);
        }
        return line;
    }

    /// <summary>
    /// 保存文本在
    /// </summary>
    /// <param name="path"></param>
    /// <param name="text"></param>
    public static void saveTxt(string path,string text)
    {
        // FileMode.Create truncates an existing file. The directory must already exist, and
        // StreamWriter with Encoding.UTF8 writes a byte order mark first.
        FileStream stream = new FileStream(path, FileMode.Create);
        StreamWriter sw = new StreamWriter(stream, System.Text.Encoding.UTF8);
        sw.Write(text);
        sw.Flush();
        sw.Close();
        stream.Close();
    }

    //写入文件  
    public static void SaveTxt_byte(string path, string name, string text)
    {
        if (!Directory.Exists(path))//判断是否存在  
        {
            Directory.CreateDirectory(path);//不存在则创建  
        }
        // Unlike saveTxt, this creates the directory and writes raw UTF-8 bytes with no byte order
        // mark.
        string filepath = path + "/" + name;
        FileStream stream = new FileStream(filepath, FileMode.Create);
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(text);
        stream.Write(bytes, 0, bytes.Length);
        stream.Flush();
        stream.Close();
        Debug.Log("文件保存/修改成功");
    }

    /// <summary>
    /// 分割文本数据 --- 有表头
    /// </summary>
    /// <param name="txt"></param>
    /// <returns></returns>
    public static string[][] splitToArrayString(string txt)
    {
        string[][] list = null;

        // The first line is treated as a header and dropped, and each remaining line is split on
        // tabs, so "id\tname\n1\ta\n2\tb" gives [["1","a"],["2","b"]].
        string[] txts = splitTxt_noHead(txt);
        list = new string[txts.Length][];
        for (int i = 0; i < txts.Length; i++)
        {
            list[i] = txts[i].Split('\t');
        }

        return list;
    }

    /// <summary>
    /// 分割文本数据 --- 有表头
    /// </summary>
    /// <param name="txt"></param>
    /// <returns></returns>
    public static string[] splitTxt(string txt)
    {
        string[] txts = null;

        // Trimming first removes a final newline, so no empty last row appears, and empty input
        // yields one empty string.
        txts = txt.Trim().Split('\n');

        return txts;
    }

    public static string[] splitTxt_noHead(string txt)
    {
        string[] tem = splitTxt(txt);
        // For header-only or empty text, the length is 1 - 1 = 0, giving an empty array.
        string[] txts = new string[tem.Length - 1];
        for (int i = 0; i < txts.Length; i++)
        {
            txts[i] = tem[i + 1];
        }
        return txts;
    }


    public static int[] getArrayInt(string txt,char sp=',')
    {
        string[] tt = txt.Split(sp);
        int[] ax = new int[tt.Length];
        for (int i = 0; i < tt.Length; i++)
        {
            // int.Parse throws on any empty or non-numeric piece, such as the empty piece that
            // "1,,2" produces.
            ax[i] = int.Parse(tt[i]);
        }
        return ax;
    }

    public static float[] getArrayFloat(string txt)
    {
        string[] tt = txt.Split(',');
        float[] ax = new float[tt.Length];
        for (int i = 0; i < tt.Length; i++)
        {
            // Invariant culture makes "1.5" parse the same whatever the device locale.
            ax[i] = float.Parse(tt[i], System.Globalization.CultureInfo.InvariantCulture);
        }
        return ax;
    }

    public static string[] getArrayString(string txt,char s=',')
    {
        return txt.Split(s);
    }

    /// <summary>
    /// 碰撞检测
    /// </summary>
    /// <param name="aPoint"></param>
    /// <param name="aBox"></param>
    /// <param name="bPoint"></param>
    /// <returns></returns>
    public static bool collisions(Vector3 aPoint, Vector3 aBox, Vector3 bPoint)
    {
        bool collision = false;
        // aBox is the full size centred on aPoint, and every bound is inclusive. With aPoint
        // (0,0,0) and aBox (2,2,2), the point (1,0,0) collides but (1.1,0,0) does not.
        if (bPoint.x >= aPoint.x - aBox.x / 2 && bPoint.x <= aPoint.x + aBox.x / 2
            && bPoint.y >= aPoint.y - aBox.y / 2 && bPoint.y <= aPoint.y + aBox.y / 2
            && bPoint.z >= aPoint.z - aBox.z / 2 && bPoint.z <= aPoint.z + aBox.z / 2)
        {
            collision = true;
        }
        return collision;
    }

    /// <summary>
    /// 获得奖励
    /// </summary>
    /// <param name="awards"></param>
    /// <returns></returns>
    public static List<int[]> getAwards(string awards)
    {
        List<int[]> li = new List<int[]>();

        // Entries are separated by commas and their fields by colons, and blank entries are
        // skipped, so "1:100,2:5," gives [[1,100],[2,5]].
        string[] t = awards.Split(',');
        for (int i = 0; i < t.Length; i++)
        {
            if (t[i].Trim().Length > 0)
            {
                int[] ax = getArrayInt(t[i], ':');
                li.Add(ax);
            }
        }

        return li;
    }

}
