/*
 * Reads key=value lines from IOSLocalData.txt in the streaming assets folder into a
 * LocalTxtDataInfo the first time Data is read, filling channeid and isDebug.
 */
using UnityEngine;

public class LocalTxtData {

    public static readonly LocalTxtData Ins = new LocalTxtData();

    private string txtPath = Application.streamingAssetsPath + "/" + "IOSLocalData.txt";
    private bool hadGetData;

    public LocalTxtData() { }
    
    LocalTxtDataInfo _data;
    public LocalTxtDataInfo Data
    {
        get
        {
            // hadGetData is set before reading, so the file is parsed at most once. A missing file
            // yields an empty LocalTxtDataInfo, which is cached the same way.
            if (!hadGetData)
            {
                hadGetData = true;
                _data = GetLocalTxtData();
            }
            return _data;
        }
    }

    LocalTxtDataInfo GetLocalTxtData() {

        LocalTxtDataInfo data = new LocalTxtDataInfo();
        if (!System.IO.File.Exists(txtPath))
        {
            Debug.Log("could not found IOSLocalData !!");
            return data;
        }
        System.IO.StreamReader sr = new System.IO.StreamReader(txtPath, System.Text.Encoding.Default);
        string contentLine;
        string alldata = string.Empty;
        while ((contentLine = sr.ReadLine()) != null)
        {
            // Lines are joined with '+' and split apart again, so each line becomes one entry and
            // blank lines drop out.
            alldata += "+" + contentLine;
        }
        string[] dataArray = alldata.Split('+');
        foreach (var pair in dataArray)
        {
            if (string.IsNullOrEmpty(pair))
            {
                continue;
            }
            // Only the text between the first '=' and any second '=' counts as the value. Entries
            // with an empty key or value are skipped, and keys other than channelid and isDebug
            // are ignored.
            string[] keyValue = pair.Split('=');
            if (keyValue.Length < 2 || string.IsNullOrEmpty(keyValue[0]) || string.IsNullOrEmpty(keyValue[1]))
            {
                continue;
            }
            if(keyValue[0] == "channelid")
            {
                data.channeid = keyValue[1];
            }else if (keyValue[0] == "isDebug")
            {
                data.isDebug = keyValue[1];
            }
        }
        return data;
    }
}
