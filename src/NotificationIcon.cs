/*
 * Shows a count badge that starts hidden and hides at zero.
 */
using UnityEngine;

public class NotificationIcon : MonoBehaviour
{
	public TextMesh countText;

	void Awake( )
	{
		this.gameObject.SetActive( false );
	}

	public void SetCount( int count )
	{
		// Above 9 displays 9; negatives hide.
		count = Mathf.Clamp( count, 0, 9 );
		if( count <= 0 )
			this.gameObject.SetActive( false );
		else
		{
			countText.text = count.ToString( );
			this.gameObject.SetActive( true );
		}
	}
}
