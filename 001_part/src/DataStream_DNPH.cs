using UnityEngine;

/// <summary>
/// The boss raid tickets, kept in PlayerPrefs; the inspector value stands until one is saved.
/// </summary>
public class DataStream_DNPH : MonoBehaviour {

	public static DataStream_DNPH instance;

	public int Now_Ticket_BR;

	void Awake()
	{
		instance = this;
		Now_Ticket_BR = PlayerPrefs.GetInt("Ticket_BR", Now_Ticket_BR);
	}

	public void Save_Data_Time_Ticket()
	{
		PlayerPrefs.SetInt("Ticket_BR", Now_Ticket_BR);
	}
}
