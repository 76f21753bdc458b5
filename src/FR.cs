/*
 * Swaps the forward and reverse controls: each method shows the opposite button and activates the
 * matching object.
 */
using UnityEngine;

public class FR : MonoBehaviour
{

    public GameObject ForwardBtn,ReverseBtn,Forward,Reverse;

	void Start()
	{	
		
	}

	
	void Update()
	{	
		
	}

	public void forwardMthd()
	{
		ReverseBtn.SetActive(true);
		ForwardBtn.SetActive(false);
		Forward.SetActive(false);
		Reverse.SetActive(true);
	}

	public void reverseMthd()
	{
		ReverseBtn.SetActive(false);
		ForwardBtn.SetActive(true);
		Forward.SetActive(true);
		Reverse.SetActive(false);
	}
}
