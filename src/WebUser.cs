/*
 * One login of the web remote: a name, a password and a role ("Admin" or "Live_DJ"). The list is
 * kept in webusers.json; WebServer, WebControlForm and MainForm all read it.
 */
public class WebUser
{
    public string Name { get; set; } = "";
    public string Password { get; set; } = "";
    public string Role { get; set; } = "";

    /// <summary>
    /// lstWebUsers shows the users themselves, so the name is what the list displays.
    /// </summary>
    public override string ToString() => Name;
}
