/*
 * Asset of per-level times and objective texts, read by level index.
 */
using UnityEngine;

[CreateAssetMenu]
public class CymeVoStudio : ScriptableObject {

	public static CymeVoStudio instance;
	public int [] levelTimes;
	public string [] levelObjectives;





}
