/*
 * Plain holder for the SDK user's login fields; every field starts as an empty string, so a fresh
 * User has no null fields.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class User
{
    public User()
    {

    }
    public string userid = string.Empty;
    public string token = string.Empty;
    public string channelid = string.Empty;
    public string imsi = string.Empty;
    public string imei = string.Empty;
    public string mac = string.Empty;
    public string ua = string.Empty;
    public string extraMessage = string.Empty;
}
