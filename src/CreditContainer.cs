/*
 * Holds layout sizes for one credits entry; Credits reads unitHeight for spacing.
 */
using UnityEngine;

public class CreditContainer : MonoBehaviour {

	private int bufferHeight = 50;
	private int firstBuffer = 75;
	private int unitSpacing = 50;
	public int unitHeight = 250;
}
