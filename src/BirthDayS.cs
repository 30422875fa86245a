/*
 * Shows a picked birth date in three labels, padding month and day below 10 with a leading zero,
 * so 7 shows as 07.
 */
using UnityEngine;
using UnityEngine.UI;

public class BirthDayS : MonoBehaviour
{
	public Text monthText;
	public Text dayText;
	public Text yearText;

	public void Month(int m)
	{
		if(m <= 9)
		{
			monthText.text = "0" + m;
		}
		else
		{
			monthText.text = string.Empty + m;
		}
	}

	public void Day(int d)
	{
		if(d <= 9)
		{
			dayText.text = "0" + d;
		}
		else
		{
			dayText.text = string.Empty + d;
		}
	}

	public void Year(int y)
	{
		yearText.text = string.Empty + y;
	}
}
