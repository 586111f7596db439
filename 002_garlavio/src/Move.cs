/*
 * Pairs the start tile and end tile of one block move.
 */
using UnityEngine;

public class Move{
	public Tile blockPosStart;
	public Tile blockPosEnd;

	public Move (Tile blockStart, Tile blockEnd){
		blockPosStart = blockStart;
		blockPosEnd = blockEnd;
	}

}
