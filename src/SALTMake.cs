/*
 * Fills 20 bytes from the cryptographic random generator at start and logs them as comma-separated
 * decimal values; Update does nothing.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class SALTMake : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		StringBuilder stringbuilder = new StringBuilder ();
		byte[] saltBytes = new byte[20];
		using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider ()) {
			rng.GetBytes (saltBytes);
		}
		for (Int32 i = 0; i < 20; i++) {
			stringbuilder.Append (saltBytes [i].ToString () + ", ");
		}
		
		Debug.Log ("SALT[ " + stringbuilder + "]");
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
