/*
 * Keeps game progress in Unity PlayerPrefs: score, life and coin are running totals that each Save
 * call adds to, while stage and player status are overwritten. Missing keys read as 0 or an empty
 * string, so ResetGame clears keys before writing defaults.
 */
using UnityEngine;

public class GameSharePref
{
    public static void SaveScore(int score)
    {
        // The argument is a change, not a total: a stored 120 plus 30 stores 150, and a negative
        // value subtracts.
        int lastScore = PlayerPrefs.GetInt("score");
        int round = lastScore + score;
        PlayerPrefs.SetInt("score", round);
    }

    public static int GetScore()
    {
        return PlayerPrefs.GetInt("score");
    }

    public static void SaveLife(int life)
    {
        int lastLife = PlayerPrefs.GetInt("life");
        int count = lastLife + life;
        // Life never drops below zero: a stored 1 plus -2 gives -1, which is saved as 0.
        if (count <= 0)
        {
            count = 0;
        }
        PlayerPrefs.SetInt("life", count);
    }

    public static int GetLife()
    {
        return PlayerPrefs.GetInt("life");
    }

    public static void SaveCoin(int coin)
    {
        int lastCoin = PlayerPrefs.GetInt("coin");
        int count = lastCoin + coin;
        PlayerPrefs.SetInt("coin", count);
    }

    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("coin");
    }

    public static void SaveStage(string stage)
    {
        PlayerPrefs.SetString("stage", stage);
    }

    public static string GetStage()
    {
        return PlayerPrefs.GetString("stage");
    }

    public static void SavePlayerStatus(int status)
    {
        PlayerPrefs.SetInt("player_status", status);
    }

    public static int GetPlayerStatus()
    {
        return PlayerPrefs.GetInt("player_status");
    }

    public static void SetFirst()
    {
        PlayerPrefs.SetInt("first", 1);
    }

    public static bool IsFirst()
    {
        // True until SetFirst stores 1, including when the key was never written.
        return PlayerPrefs.GetInt("first") == 0;
    }

    public static void ResetGame()
    {
        // xóa toàn bộ state của game về miền nguyên thủy
        PlayerPrefs.DeleteKey("stage");
        PlayerPrefs.DeleteKey("player_status");
        PlayerPrefs.DeleteKey("coin");
        PlayerPrefs.DeleteKey("life");
        // Life must be deleted first because SaveLife adds, so 3 lands on 0 rather than the old
        // count.
        PlayerPrefs.DeleteKey("score");

        // xong thì set thông số mặc định
        SaveLife(3); // có 3 mạng
        SavePlayerStatus((int)PlayerStatus.Mara);
        SaveStage("1-1"); // màn đấu đầu game = 1-1
    }
}
