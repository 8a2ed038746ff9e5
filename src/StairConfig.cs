/*
 * Holds inspector-assigned references for one stair: door animation, stair positions, symbol
 * anchors, signage and number label.
 */
using UnityEngine;
using System.Collections.Generic;

public class StairConfig : MonoBehaviour {
	public Animator doorAnimator;
	public DorrAnimationController thisDoorAnimation;
	public List<Transform> differentStairPosParent;
	public Transform middlePoint;
	public Transform ladderSymbolPos;
	public Transform snakeSymbolPos;
	public Transform signageBoard;
	public TextMesh stairNumber;

}
