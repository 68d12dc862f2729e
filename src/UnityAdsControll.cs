using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>Shows full-screen ads; lives on a persistent object.</summary>
public class UnityAdsControll : MonoBehaviour
{
    public static UnityAdsControll Instance;

    void Awake()
    {
        Instance = this;
    }

    public void ShowAdFull()
    {
        Advertisement.Show();
    }
}
