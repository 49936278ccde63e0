using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        AndroidActivity.Paid = false;
        AndroidActivity.GetNumAnswer = "0";
    }

    // A fresh game with these PaySuccess ids bought, after its first frame.
    protected static Scene Play(params string[] bought)
    {
        if (GiftManager.Instance != null) Object.Destroy(GiftManager.Instance.gameObject);
        Engine.NewScene();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AndroidActivity.Calls.Clear();
        foreach (var id in bought)
        {
            PlayerPrefs.SetInt("PaySuccess" + id, 1);
        }
        var scene = new Scene();
        Engine.Frame(0);
        return scene;
    }
}
