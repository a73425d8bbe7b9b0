/*
 * Bounces a ball off the ground, swaps its material when it touches black- or white-layer objects,
 * and ends the game when it touches the layer opposite to the colour that SelectColor announces
 * every 10 seconds. Time.timeScale carries the game state together with isPaused and
 * kaybetmeAktiflik. Escape toggles pause, holding keypad Enter halves the speed, and a loss
 * freezes time until yenidenYukle reloads scene 0. Each ground bounce increments basmaSayisi, but
 * its label refreshes only inside SelectColor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Jump : MonoBehaviour
{
    private Animator animator;
    public float jumpForce = 10f;
    public CamShake cameraShake;
    public GameObject Siyah;
    private bool isPaused = false;
    public Material beyaz;
    public Material siyah;
    private bool kaybetmeAktiflik = false;
    public GameObject KaybetmeEkrani;
    public GameObject OyunEkrani;
    
    public Transform hedefKonum1;
    public Transform hedefKonum2;

    public GameObject particleObje;
    
    private bool keyHeld=false;
    public AudioClip jumpSound;

    private AudioSource audioSource;
    public GameObject Pause;
    public GameObject Play;
    
    private bool siyahaBas = false;
    private bool beyazaBas = false;
    public GameObject whiteObject;
    public GameObject blackObject;

    /// <summary>
    /// False after "BEYAZ" is announced and true after "SİYAH"; touching the opposite layer ends
    /// the game.
    /// </summary>
    private bool gelenSayi;

    
    public Text textSayisi;

    public Text basilansayi;

    public int basmaSayisi;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();

        kaybetmeAktiflik = false;
        
        // Runs once at once and then every 10 seconds, so the first colour is set before any
        // collision check uses gelenSayi.
        InvokeRepeating("SelectColor", 0f, 10f);
    }

    void Awake() {
    }

    void Update(){

        if (Input.GetKeyDown(KeyCode.Escape) && !kaybetmeAktiflik)
            {
                // ESC tuşuna basıldığında duraklatma veya devam ettirme kontrolü
                if (isPaused)
                    ResumeGame();
                else
                    PauseGame();
            }
          // While keypad Enter is held, timeScale is set to 0.5 each frame. On release the else
          // branch calls ResumeGame once to restore 1. The isPaused check keeps Enter from
          // overriding a pause.
          if (Input.GetKey(KeyCode.KeypadEnter) && !kaybetmeAktiflik && !isPaused)
        {
            // Tuş basılı tutuluyor
            keyHeld = true;
            Yavaslat();
        }
        else
        {
            // Tuş basılmıyor veya bırakılmış
            if (keyHeld && !isPaused)
            {
                keyHeld = false;
                ResumeGame();
            }
        }
    }
       private void SelectColor()
    {
        
        
            // Rastgele 1 veya 2 değerini seç
            int randomValue = Random.Range(1, 3);
            Debug.Log(randomValue);
            if (randomValue == 1)
            {
                gelenSayi = false;
                textSayisi.text = "BEYAZ";
                Siyah.SetActive(false);
            }
            else
            {
                gelenSayi = true;
                textSayisi.text = "SİYAH";
                Siyah.SetActive(true);
            }

            // The bounce count appears only here, so the label can lag up to 10 seconds.
            basilansayi.text = basmaSayisi.ToString();
        
    }

     private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Zemin"))
        {
            // Zıplama işlemi veya effect oluşturma işlemi buraya ekleniyor
            // Zemine çarpıldığında zıplama yapmak istiyorsanız:
            GetComponent<Rigidbody>().velocity = Vector3.up * jumpForce;
            audioSource.PlayOneShot(jumpSound);
            animator.SetBool("Bounce", true);

            // Effect oluşturma:

            
            StartCoroutine(EfektBasla());

            basmaSayisi=basmaSayisi+1;
        }
        
        // Belirli bir nesneyle çarpışma gerçekleşince materyali değiştirme
        if (collision.gameObject.layer == LayerMask.NameToLayer("Siyah"))
        {
            SiyahMaterial();
        
        }
        else if (collision.gameObject.layer == LayerMask.NameToLayer("Beyaz"))
        {
            BeyazMaterial();
        }
        
        if (collision.gameObject.CompareTag("Kaybetme"))
        {
            OyunEkrani.SetActive(false);
            KaybetmeEkrani.SetActive(true);
            
            kaybetmeAktiflik = true;
            // A timeScale of 0 stops physics and scaled timers, and kaybetmeAktiflik blocks
            // Escape, Enter and ResumeGame.
            Time.timeScale = 0;
        }

        // Example: "BEYAZ" sets gelenSayi to false, so touching a Siyah-layer object ends the
        // game.
        if (collision.gameObject.layer == LayerMask.NameToLayer("Siyah") && OyunEkrani != null && gelenSayi==false)
        {

           //Oyun ekranını devre dışı bırak
            OyunEkrani.SetActive(false);
            

            // Oyun bitişini göstermek için KaybetmeEkrani'ni etkinleştir
            KaybetmeEkrani.SetActive(true);
            
            kaybetmeAktiflik = true;
            Time.timeScale = 0;
        }
        if (collision.gameObject.layer == LayerMask.NameToLayer("Beyaz") && OyunEkrani != null && gelenSayi==true)
        {

           OyunEkrani.SetActive(false);

        
            KaybetmeEkrani.SetActive(true);
           
            kaybetmeAktiflik = true;
            Time.timeScale = 0;
        }

    }
    

    private void OnCollisionExit(Collision collision){
        // Leaving any collider clears Bounce, not only leaving the ground.
        animator.SetBool("Bounce", false); 
    }
     /// <summary>
     /// The wait uses scaled time, so at half speed the particle object stays at hedefKonum2 for
     /// 0.4 real seconds before it returns to hedefKonum1 and the camera is restored.
     /// </summary>
     IEnumerator EfektBasla()
    {
        
        particleObje.transform.position = hedefKonum2.position;
        
        cameraShake.Shake();

        // 0.2 saniye bekletiyoruz
        yield return new WaitForSeconds(0.2f);

        // Belirli bir konuma getiriyoruz
        particleObje.transform.position = hedefKonum1.position;
        cameraShake.DefaultTransform();
    }
    // Beyaz materyali oluşturan yardımcı fonksiyon
    public void BeyazMaterial()
    {
        GetComponent<Renderer>().material = beyaz;
    }
    // Siyah materyali oluşturan yardımcı fonksiyon
    public void SiyahMaterial()
    {
        GetComponent<Renderer>().material = siyah;
    }
    
    public void PauseGame()
    {
        Time.timeScale = 0;
        isPaused = true;
        Pause.SetActive(false);
    } 

    public void ResumeGame()
    {
        // After a loss this does nothing, so neither the Enter release nor Escape can unfreeze the
        // loss screen.
        if(kaybetmeAktiflik == false)
        {
            Time.timeScale = 1;
            isPaused = false;
            Pause.SetActive(true);
        }
    }
    
   
    public void Yavaslat()
    {
        Time.timeScale = 0.5f;
    } 

    public void yenidenYukle()
    {
        // timeScale persists across scene loads, so it is reset to 1 before reloading; otherwise
        // the new scene would start frozen.
        Time.timeScale = 1;
        kaybetmeAktiflik = false;
        SceneManager.LoadScene(0);
    }
}
