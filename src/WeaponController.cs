/*
 * Shows one on-screen button that cycles through weaponList, wrapping from last to first, and
 * activates only the chosen weapon. The choice is saved in the selectedWeapon preference and
 * restored in Start. Each GUI pass hands the current weapon to FPSController as playerGun. The
 * button is hidden during pause, level end or a level load, and it grows while pressed.
 */
using UnityEngine;
public class WeaponController : MonoBehaviour
{
    private FPSController fpsController;
    private float speed = 50.0f;

    public GameObject[] weaponList;
    private int selectedWeapon;
    public GUISkin ButtonSkin;
    public Transform weaponPosition;
    private Rect changeRect;
    private Rect changeRectNormal, changeRectHover;

    private GUIController guiControl;

    void Start()
    {
        fpsController = Camera.main.GetComponent<FPSController>();
        selectedWeapon = PlayerPrefs.GetInt("selectedWeapon");
        weaponList[selectedWeapon].SetActive(true);
        fpsController.playerGun = weaponList[selectedWeapon];

        // Both rects scale with screen width only, even vertically. The normal one spans 0.02 to
        // 0.12 of the width and the hover one spans 0.01 to 0.12, so it grows up and left while
        // its right and bottom edges stay put.
        changeRectNormal = new Rect(Screen.width * 0.02f, Screen.width * 0.49f, Screen.width * 0.1f, Screen.width * 0.1f);
        changeRectHover = new Rect(Screen.width * 0.01f, Screen.width * 0.48f, Screen.width * 0.11f, Screen.width * 0.11f);
        guiControl = GameObject.Find("GUIController").GetComponent<GUIController>();
    }

    // Update is called once per frame
    void Update()
    {


    }



    void OnGUI()
    {
        if (guiControl.isPause || guiControl.isLevelComplete || guiControl.isLevelFail || Application.isLoadingLevel)
        {
            return;
        }
        HoverControl();
        if (GUI.Button(changeRect, string.Empty, ButtonSkin.customStyles[38]))
        {
            if (selectedWeapon == ((weaponList.Length) - 1))
            {

                weaponList[selectedWeapon].SetActive(false);
                selectedWeapon = 0;

                weaponList[selectedWeapon].SetActive(true);

            }

            else
            {
                weaponList[selectedWeapon].SetActive(false);
                weaponList[++selectedWeapon].SetActive(true);
            }
        }


        PlayerPrefs.SetInt("selectedWeapon", selectedWeapon);


        fpsController.playerGun = weaponList[selectedWeapon];
    }

    void HoverControl()
    {

        // GUI space has y pointing down, so the mouse y is flipped.
        Vector2 mousePos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
        if (changeRect.Contains(mousePos) && Input.GetMouseButton(0))
        {
            changeRect = changeRectHover;
        }

        else
        {
            changeRect = changeRectNormal;
        }

    }
}
