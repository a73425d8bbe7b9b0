using UnityEngine;

public class Spawner : MonoBehaviour
{
    public float spawnInterval = 2f; // Objeleri spawn edilecek aralık (saniye)
    public GameObject blackObjectPrefab; // Siyah objenin prefab'ı
    public GameObject whiteObjectPrefab; // Beyaz objenin prefab'ı
    public Transform spawnPointLeft; // Sol taraftan spawn point
    public Transform spawnPointRight; // Sağ taraftan spawn point

    private float timer = 0f;

    // Objelerin sıralanışı için dizi
    private int[] sequence = { 0, 1 };
    private int currentIndex = 0;

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;

        if (timer >= spawnInterval)
        {
            SpawnObjects();
            // Reset to zero, not subtracted, so any overshoot past spawnInterval is dropped and
            // spawns drift slightly later.
            timer = 0f;
        }
    }

    /// <summary>
    /// Each call spawns one of each colour, one per side; only which side gets which is random.
    /// </summary>
    void SpawnObjects()
    {
        ShuffleSequence();

        for (int i = 0; i < sequence.Length; i++)
        {
            GameObject prefabToSpawn = (sequence[i] == 0) ? blackObjectPrefab : whiteObjectPrefab;
            // Even index goes left, odd goes right; with two entries that is one per side.
            Transform spawnPoint = (i % 2 == 0) ? spawnPointLeft : spawnPointRight;

            // Objeleri spawn et
            SpawnObject(prefabToSpawn, spawnPoint.position);
        }
    }

    void SpawnObject(GameObject prefab, Vector3 position)
    {
        // Objeyi spawn et
        if (prefab != null)
        {
            Instantiate(prefab, position, Quaternion.identity);
        }
        else
        {
            Debug.LogError("Spawn edilecek obje belirlenmemiş!");
        }
    }

    /// <summary>
    /// Fisher–Yates shuffle: each slot swaps with a random slot at or after it, so every order is
    /// equally likely.
    /// </summary>
    void ShuffleSequence()
    {
        // Objelerin tamamen karışık olduğundan emin olmak için bir kez daha karıştır
        for (int i = 0; i < sequence.Length; i++)
        {
            int temp = sequence[i];
            // Range is exclusive at the top, so randomIndex stays within i to Length - 1.
            int randomIndex = Random.Range(i, sequence.Length);
            sequence[i] = sequence[randomIndex];
            sequence[randomIndex] = temp;
        }
    }
}
