// Stand-in for NGUI's UI2DSprite: the widget's alpha that SpriteBlinker fades; nothing is drawn.
using UnityEngine;

public class UI2DSprite : MonoBehaviour
{
	public float alpha = 1;
}
