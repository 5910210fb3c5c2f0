/// <summary>
/// Delete confirmation for one profile slot: Yes removes slot nomberProfile through Profile.Delete,
/// and both answers reopen the profile chooser and hide this dialog; Add sets the slot on the
/// loaded dialog.
/// </summary>
public class PanelProfileDel : Panel
{
    public int nomberProfile;

    protected override void Start()
    {
        base.Start();
        listButtoms[0].Click_Buttom += Yes;
        listButtoms[1].Click_Buttom += No;
    }

    void Yes(object obj)
    {
        Profile.Delete(nomberProfile);
        PanelProfile.Add();
        Hide();
    }
    void No(object obj)
    {
        PanelProfile.Add();
        Hide();
    }
    public static void Add(int nomberProfile)
    {
        var panel = (PanelProfileDel)LoadPanel(PanelsController._this.panelProfileDel);
        panel.nomberProfile = nomberProfile;
    }
}
