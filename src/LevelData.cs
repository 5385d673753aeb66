using System;

/// <summary>
/// The arcade levels that Spawner.ReadFile reads, level 1 first. Each Row is one row of the
/// doubled grid Movement walks: tiles at even rows and columns, and between two tiles the edge
/// cell a step crosses. Cells are comma-separated tokens; an empty one is an empty cell, or an open
/// edge. Gold, Silver and Bronze are the most moves for each medal. LC/LR place the mower and
/// PC/PR the player: tile column from 0, tile row from 1.
/// </summary>
public class LevelData
{
	public static String sLevelString = @"<Levels>
<Level>
<Row>,,,,,,,,,</Row>
<Row>,,F,,F,,F,,F,</Row>
<Row>,f,X,,X,,X,,X,f</Row>
<Row>,,,,,,,,,</Row>
<Row>,f,X,,X,,X,,X,f</Row>
<Row>,,,,,,,,,</Row>
<Row>,f,X,,X,,X,,X,f</Row>
<Row>,,F,,F,,F,,F,</Row>
<Gold>12</Gold><Silver>14</Silver><Bronze>18</Bronze>
<LC>1</LC><LR>2</LR><PC>2</PC><PR>2</PR>
</Level>
<Level>
<Row>,,,,,,,,,</Row>
<Row>,,F,,F,,F,,F,</Row>
<Row>,f,X,,X,f,x,,x,f</Row>
<Row>,,,,,,,,,</Row>
<Row>,f,K,,X,Gl,X,,S,f</Row>
<Row>,,,,,,,,F,</Row>
<Row>,f,X,,X,f,O,gL,X,f</Row>
<Row>,,F,,F,,F,,F,</Row>
<Gold>15</Gold><Silver>18</Silver><Bronze>24</Bronze>
<LC>2</LC><LR>2</LR><PC>1</PC><PR>2</PR>
</Level>
<Level>
<Row>,,,,,,,,,,,</Row>
<Row>,,F,,F,,F,,F,,F,</Row>
<Row>,f,X,,X,,X,,AX,,X,f</Row>
<Row>,,F,,F,,F,,F,,,</Row>
<Row>,f,K,,X,gR,baby,,T,,X,f</Row>
<Row>,,,,F,,F,,F,,F,</Row>
<Row>,f,X,Gr,X,,X,,X,,rock,f</Row>
<Row>,,F,,F,,F,,F,,F,</Row>
<Gold>15</Gold><Silver>18</Silver><Bronze>22</Bronze>
<LC>2</LC><LR>2</LR><PC>1</PC><PR>2</PR>
</Level>
</Levels>";
}
