using UnityEngine;

public class Koddeneme : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        RotateObjectZ(transform, 45f); // Z ekseni etrafında 45 derece döndür
    }

    void RotateObjectZ(Transform objTransform, float angle)
    {
        // Replaces the whole rotation; any existing X or Y tilt is lost.
        objTransform.rotation = Quaternion.Euler(0f, 0f, angle); // Quaternion.Euler() fonksiyonu, Euler açılarını quaternion'a dönüştürebilir
    }
}
