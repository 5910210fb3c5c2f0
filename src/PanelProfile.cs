/*
 * Profile chooser with five name slots. Buttons 0-4 select a slot (IDs 1-5), 5-9 open delete
 * confirmation and 10 exits. OnGUI draws saved names as labels and the selected slot as a
 * 9-character text field. Exit renames, activates or creates the profile for the selected slot,
 * then refreshes the menu.
 */
using UnityEngine;

public class PanelProfile : Panel
{
    public GUIStyle guiStyle;
    public Material alphaNamePanel2;

    int clickOnID;
    string enterName;
    Rect[] namesPos = new Rect[5];
    string[] names = new string[5];

    protected override void Start()
    {
        base.Start();
        listButtoms[0].Click_Buttom += ClickButtomSelect;
        listButtoms[1].Click_Buttom += ClickButtomSelect;
        listButtoms[2].Click_Buttom += ClickButtomSelect;
        listButtoms[3].Click_Buttom += ClickButtomSelect;
        listButtoms[4].Click_Buttom += ClickButtomSelect;
        listButtoms[5].Click_Buttom += ClickButtomRemove;
        listButtoms[6].Click_Buttom += ClickButtomRemove;
        listButtoms[7].Click_Buttom += ClickButtomRemove;
        listButtoms[8].Click_Buttom += ClickButtomRemove;
        listButtoms[9].Click_Buttom += ClickButtomRemove;
        listButtoms[10].Click_Buttom += Exit;
        // Font size follows the on-screen width of a name field: one fifteenth of its rect width.
        float realPixel = Display.GetRectForResolution(panelElement[5].transform.position, 3.2f, 18).width / 15;
        guiStyle.fontSize = Mathf.RoundToInt(realPixel);
        names = Profile.GetNames();
        ShowTicProf(Profile.ActiveProfile);
        UpdateNameMat();
        useGUILayout = true;
        PanelBlackBack.SetAlpha = 0.25f;
    }
    protected override void Update()
    {
        base.Update();
        // Name rects are recomputed every frame so the GUI text follows the panel elements.
        for (int i = 0; i < 5;i++)
             namesPos[i] = Display.GetRectForResolution(panelElement[5+i].transform.position, 3.8f, 18);
        int prof = 0;
        for(int i = 0; i < names.Length; i++)
        {
            if(names[i] != string.Empty)
            {
                prof++;
                listButtoms[5 + i].blocked = false;
            }
            else
                listButtoms[5 +i].blocked = true;
        }
        // With one profile or none, all delete buttons are blocked, so the last profile cannot be
        // removed; otherwise only empty slots are blocked.
        if (prof <= 1)
        {
            for (int i = 0; i < 5; i++)
                listButtoms[5 + i].blocked = true;
        }
    }
    void ClickButtomSelect(object obj)
    {
        // Button IDs are 1-based; slots, names and ticks are 0-based.
        clickOnID = ((PanelButton)obj).ID;
        enterName = names[clickOnID - 1];
        ShowTicProf(clickOnID - 1);
    }
    void ClickButtomRemove(object obj)
    {
        PanelProfileDel.Add(((PanelButton)obj).ID - 1);
        Hide();
    }
    void Exit(object obj)
    {
        // clickOnID 0 means no slot was picked. An existing profile is renamed only if the edited
        // name changed and passes NameCorrect. A valid name then activates that profile or creates
        // one in an empty slot, and an invalid name does neither.
        if (clickOnID != 0)
        {
            if (Profile.PlayerIs(clickOnID - 1) && enterName != Profile.GetName(clickOnID - 1))
                if (Profile.NameCorrect(enterName))
                    Profile.NameRename(clickOnID - 1, enterName);
            if (Profile.NameCorrect(enterName))
            {
                if (Profile.PlayerIs(clickOnID - 1))
                    Profile.ActiveProfile = clickOnID - 1;
                else
                    Profile.CreatePlayer(enterName, clickOnID - 1);
            }
        }
        MenuPC.UpdatePanel();
        Hide();
        PanelBlackBack.SetAlpha = 0f;
    }
    void OnGUI()
    {
        for (int i = 0; i < namesPos.Length; i++)
        {
            if (i + 1 != clickOnID)
            {
                if (names[i] != string.Empty)
                    GUI.Label(namesPos[i], names[i], guiStyle);
            }
            else
            {
                // Focus is forced onto the field each GUI pass so typing goes to the selected
                // slot.
                GUI.SetNextControlName("MyTextField");
                enterName = GUI.TextField(namesPos[i], enterName, 9, guiStyle);
                GUI.FocusControl("MyTextField");
            }
        }
    }
    ///  Добавление
    public static Panel Add()
    {
        return Panel.LoadPanel(PanelsController._this.panelProfile);
    }

    void ShowTicProf(int nom)
    {
        for (int i = 0; i < 5; i++)
        {
            if (i != nom)
                panelElement[i].renderer.enabled = false;
            else
                panelElement[i].renderer.enabled = true;
        }
    }
    void UpdateNameMat()
    {
        for(int i = 0; i < 5; i++)
        {
            // Slots holding a player get the alphaNamePanel2 material on their select button.
            if (Profile.PlayerIs(i))
            {
                listButtoms[i].renderer.material = alphaNamePanel2;
            }
        }
    }
}
