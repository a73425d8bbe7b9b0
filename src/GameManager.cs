/*
 * Counts down once per second in a UI text, then blanks the text for one tick and restarts from
 * 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    public Text Süre;
    
    public float countdownTime = 10f; // Toplam geri sayım süresi
    private void Start()
    {
        InvokeRepeating("CountdownTick", 0f, 1f);

    }
    
    private void CountdownTick()
    {
        // From 10, the text shows 10 down to 1, and the tick that finds 0 clears it and resets, so
        // each cycle takes 11 ticks.
        if (countdownTime > 0)
        {
            Süre.text = "Yenilenmeye Kalan Süre: " + countdownTime.ToString();
            countdownTime -= 1f; // Geri sayımı güncelle
        }
        else
        {
            Süre.text = "";
            countdownTime = 10f;
        }
    }

}
