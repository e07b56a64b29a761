using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TitleControl : MonoBehaviour {

    public static TitleControl tControl;

    //constants for the title's button events
    private const int START = 0;
    private const int ABOUT = 1;
    private const int ABOUT_EXIT = 2;
    private const int EXIT = 3;

    //GameObject
    public GameObject ObjAbout;

    //Image
    public Image ImgBG;

    //Text
    public Text Tx_Title;

    //Button
    public Button Btn_Start, Btn_About, Btn_Exit, BtnAboutExit;

    void Awake()
    {
        tControl = this;

        ObjAbout = transform.FindChild("AboutPopUp").gameObject;
        ImgBG = transform.FindChild("ImgBG").GetComponent<Image>();
        Tx_Title = transform.FindChild("Tx_Title").GetComponent<Text>();
        Btn_Start = transform.FindChild("Btn_Start").GetComponent<Button>();
        Btn_About = transform.FindChild("Btn_About").GetComponent<Button>();
        Btn_Exit = transform.FindChild("Btn_Exit").GetComponent<Button>();
        BtnAboutExit = ObjAbout.GetComponent<Button>();

        //button events added at run time
        Btn_Start.onClick.AddListener(delegate { EventTitleAction(START); });
        Btn_About.onClick.AddListener(delegate { EventTitleAction(ABOUT); });
        BtnAboutExit.onClick.AddListener(delegate { EventTitleAction(ABOUT_EXIT); });
        Btn_Exit.onClick.AddListener(delegate { EventTitleAction(EXIT); });
    }

    void Start()
    {
        //the background fades from black to white, then the title and the buttons appear
        StartCoroutine(AnimationControl.aControl.TitleBGAnimation());
    }

    //event method of each button of the title
    public void EventTitleAction(int n)
    {
        switch (n)
        {
            //Start
            case START:
                SceneManager.LoadScene("Game");
                break;
            //About opens
            case ABOUT:
                ObjAbout.SetActive(true);
                break;
            //a tap on About closes it
            case ABOUT_EXIT:
                ObjAbout.SetActive(false);
                break;
            //Exit
            case EXIT:
                Application.Quit();
                break;
        }
    }
}
