using UnityEngine;

public class PlatfomHareket : MonoBehaviour
{
    public float hiz = 5f; // Hareket hızı
    public float destroyDelay = 3f; // Yok olma gecikmesi (saniye)

    // Start is called before the first frame update
    void Start()
    {
        // Lifetime is fixed by time, not position: at default values a platform travels 15 units
        // before removal.
        Invoke("DestroyObject", destroyDelay); // Gecikme sonunda objeyi yok et
    }

    // Update is called once per frame
    void Update()
    {
         // Nesnenin yeni pozisyonunu hesapla:
        float deltaZ = hiz * Time.deltaTime;
        // Nesneyi hareket ettir:
        transform.Translate(new Vector3(0f, 0f, deltaZ));
        
    }
    void DestroyObject()
    {
        Destroy(gameObject); // Objeyi yok et
    }
}
