/*
 * Loads scenes by name or build index through SceneManager, by static or instance call, and
 * returns the active scene's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
	/// <summary>
	/// Set by each instance's Awake, so the last one to wake is kept.
	/// </summary>
	public static SceneLoader instance;

	private void Awake()
	{
		instance = this;
	}

	public static void SLoadScene(string scene)
	{
		SceneManager.LoadScene(scene);
	}

	public static void SLoadScene(int index)
	{
		SceneManager.LoadScene(index);
	}

	public void LoadScene(string scene)
	{
		SceneManager.LoadScene(scene);
	}

	public void LoadScene(int index)
	{
		SceneManager.LoadScene(index);
	}

	public static string GetActiveScene()
	{
		return SceneManager.GetActiveScene().name;
	}
}
