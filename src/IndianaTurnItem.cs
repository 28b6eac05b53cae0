/*
 * Drives one turn toggle in the involved-players view. Switching a turn on either asks the server
 * for that turn's result or, for a turn not reached yet, makes the view show an empty message.
 * Each frame it also raycasts at the toggle graphic to report through IsShow whether that spot is
 * visible, which the view uses for its scroll arrow.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Protocols;

public class IndianaTurnItem : MonoBehaviour
{
    [SerializeField]
    public Toggle m_toggle;
    [SerializeField]
    private Text m_TurnTxt;

    private int m_EntryId;
    private int m_Turn;//界面显示，+1
    private bool m_IsShow;
    private Vector3 m_ScreenPosition;
    List<RaycastResult> results = new List<RaycastResult>();
    private InvolvedPlayersView m_View;

    public bool IsShow
    {
        get { return m_IsShow; }
    }
    public void InitItem(int entryId, int turn, InvolvedPlayersView view, ToggleGroup toggleGroup)
    {
        m_View = view;
        m_EntryId = entryId;
        m_Turn = turn;
        // turn is 1-based, matching i + 1 passed by InvolvedPlayersView.
        m_TurnTxt.text = SystemTips.GetTipsContent(ETipsCode.LuckTreasure_TurnTxt, turn.ToString());
        m_toggle.group = toggleGroup;
    }

    public void OnClickToggle(Toggle toggle)
    {
        // The activeSelf check means a toggle switched on while its object is inactive sends no
        // request. CheckAndCreateTrunItem sets isOn that way.
        if (toggle.isOn && gameObject.activeSelf)
        {
            IndianaItem item = ActivityLogic.Instance.GetIndianaItemByEntryId(m_EntryId);
            if(item != null)
            {
                // Compares against the entry's current turn: a later turn has no result yet, so
                // only the empty message is shown.
                if(item.turn < m_Turn)
                {
                    m_View.OnShowEmpty(m_Turn,item.turn);
                }
                else
                {
                    PlayerIndianaResultQueryReq req = new PlayerIndianaResultQueryReq();
                    req.entryId = m_EntryId;
                    req.turn = m_Turn;
                    ClientNet.SendMessage(req);
                    // Blocks input with a wait screen until the matching response id arrives.
                    CommonUI.Instance.NetWaitControl.StartWaiting(ProtoID.CMD_PLAYER_INDIANA_RESULT_QUERY_RSP);
                }
            }
        }
    }

	void Update ()
    {
        m_ScreenPosition = UIManager.GetUICamera().WorldToScreenPoint (m_toggle.graphic.transform.position);

		PointerEventData eventPos = new PointerEventData (EventSystem.current) 
		{position = m_ScreenPosition};
        results.Clear();
		EventSystem.current.RaycastAll (eventPos, results);
		if(results.Count > 0)
        {
            // IsShow is true only when the topmost hit is an object named "Text". A hit on a mask
            // or viewport edge, or no hit, counts as not shown.
            if (results[0].gameObject.name == "Text")
				m_IsShow = true;
			else
                m_IsShow = false;
		}
		else
        {
            m_IsShow = false;
        }
    }	    
}
