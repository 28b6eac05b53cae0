// TEMP: stands in for issue 5's LoginLogic until main has it; delete then.
using System.Collections.Generic;

public class LoginLogic
{
    public static LoginLogic loginLogic = new LoginLogic();
    public Dictionary<string, string> m_ErrorCodeDic = new Dictionary<string, string>();
    public string ServerId;
    public string ZoneName;
    public PlayerAttrData m_MainPlayerAttr = new PlayerAttrData();
}
