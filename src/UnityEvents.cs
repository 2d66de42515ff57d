/*
 * Holds the change-floor button and keeps it alive across scene loads. The button is reached
 * through the lazily found singleton; NavigationControl shows it and places it above the nearest
 * lift.
 */
using UnityEngine;

public class UnityEvents : MonoBehaviour
{
    static UnityEvents instance;
    public GameObject ChangeFloorButton;
    /// <summary>
    /// 单例模式
    /// </summary>
    /// <returns></returns>
    public static UnityEvents GetInstance()
    {
        if (null == instance)
        {
            instance = (UnityEvents)FindObjectOfType(typeof(UnityEvents));
            if (null == instance)
            {
                Debug.LogError("There needs to be one active MyClass script on a GameObject in your scene.");
            }
        }
        return instance;
    }
    // Use this for initialization
    void Start()
    {
        DontDestroyComponent();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void DontDestroyComponent()
    {
        // Keeping the button alive lets NavigationControl still reach it after a floor scene has
        // been loaded.
        DontDestroyOnLoad(ChangeFloorButton);

    }
}
