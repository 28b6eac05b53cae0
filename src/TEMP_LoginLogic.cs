using System.Collections.Generic;

// TEMP: stands in for LoginLogic (issue 5) until it lands on main.
public class LoginLogic
{
    public static LoginLogic loginLogic = new LoginLogic();
    public Dictionary<string, string> m_ErrorCodeDic = new Dictionary<string, string>();
    public string ZoneName { get; set; }
    public string ServerId { get; set; }
}
