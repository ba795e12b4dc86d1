/*
 * A puzzle form of StagePlayStatus that turns a puzzle result into the base class's numbered
 * history slots. The short Finish takes score, achievement, move counts and retries and forwards
 * them, padded with nulls, to the long Finish override. That override expands the result type and
 * achievement into 0/1 flags and per-result play times, then calls base.Finish. The base calls
 * FinishExecute, which sends a play record built from three of those slots, and then the common
 * history with all of them.
 */
using UnityEngine;
using System;
using LitJson;
using Cross.WebService;

namespace Cross.WebService
{
public class StagePlayStatusPuzzle : StagePlayStatus
{
	public StagePlayStatusPuzzle()
	{
		
	}
	
	public void Finish(		Service.StageResultType resultType, 
							int? score, 
							int? achievement, 
							int? usableMove, 
							int? usedMove, 
							int? retry, 
							Action<JsonOperation> success, 
							Action<JsonOperation> failure, 
							Action<JsonOperation> @finally )
	{
		// Binds to the override below, where score through retry take the int03 to int07
		// positions; both strings and every later slot are null.
		Finish( resultType, 
				null,
				null,
				score,
				achievement,
				usableMove,
				usedMove,
				retry,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				null,
				success, 
				failure, 
				@finally );
	}

	/// <summary>
	/// Parameters three to seven carry puzzle names but occupy the int03 to int07 positions of the
	/// base signature.
	/// </summary>
	public override void Finish(	Service.StageResultType resultType, 
									string string02, 
									string string03, 
									int? score,
									int? achievement,
									int? usableMove,
									int? usedMove,
									int? retry,
									int? int08, 
									int? int09, 
									int? int10, 
									int? int11, 
									int? int12, 
									int? int13, 
									int? int14, 
									int? int15, 
									int? int16, 
									int? int17, 
									int? int18, 
									int? int19, 
									int? int20, 
									int? int21, 
									int? int22, 
									int? int23, 
									int? int24, 
									int? int25, 
									int? int26, 
									int? int27, 
									int? int28, 
									int? int29, 
									int? int30, 
									Action<JsonOperation> success, 
									Action<JsonOperation> failure, 
									Action<JsonOperation> @finally )
	{
		// Only an exact match sets a flag, e.g. achievement 2 gives 0, 1, 0; null or a value
		// outside 1..3 gives all zeros.
		int achievement1 = achievement == 1 ? 1 : 0;
		int achievement2 = achievement == 2 ? 1 : 0;
		int achievement3 = achievement == 3 ? 1 : 0;
		
		int isSuccess = 0;
		int isFailure = 0;
		int isInterruption = 0;
		// This local shadows the field and truncates its seconds, e.g. 47.8 becomes 47.
		int time = (int)this.time;
		int playTimeSuccess = 0;
		int playTimeFailure = 0;
		int playTimeInterruption = 0;
		// Success, Failure and Interruption each set one flag and one per-result time; None leaves
		// all six at zero, while the total time is still sent.
		switch ( resultType ) {
			case Service.StageResultType.Success:
				isSuccess = 1;
				playTimeSuccess = time;
				break;
			case Service.StageResultType.Failure:
				isFailure = 1;
				playTimeFailure = time;
				break;
			case Service.StageResultType.Interruption:
				isInterruption = 1;
				playTimeInterruption = time;
				break;
		}
		// Slots sent on: int03-05 result flags, int06 total time, int07-09 per-result times, int10
		// score, int11-13 achievement flags, int14 retry, int15 usableMove, int16 usedMove; int17
		// onward pass through unchanged.
		base.Finish(	resultType,
						string02,
						string03,
						isSuccess,
						isFailure,
						isInterruption,
						time,
						playTimeSuccess,
						playTimeFailure,
						playTimeInterruption,
						score,
						achievement1,
						achievement2,
						achievement3,
						retry,
						usableMove,
						usedMove,
						int17,
						int18,
						int19,
						int20,
						int21,
						int22,
						int23,
						int24,
						int25,
						int26,
						int27,
						int28,
						int29,
						int30,
						success, 
						failure, 
						@finally );
	}
	#region implemented abstract members of StagePlayStatus
	protected override void FinishExecute( Service.StageResultType resultType, 
											string string02, 
											string string03, 
											int? int03, 
											int? int04, 
											int? int05, 
											int? int06, 
											int? int07, 
											int? int08, 
											int? int09, 
											int? int10, 
											int? int11, 
											int? int12, 
											int? int13, 
											int? int14, 
											int? int15, 
											int? int16, 
											int? int17, 
											int? int18, 
											int? int19, 
											int? int20, 
											int? int21, 
											int? int22, 
											int? int23, 
											int? int24, 
											int? int25, 
											int? int26, 
											int? int27, 
											int? int28, 
											int? int29, 
											int? int30, 
											Action<JsonOperation> success, 
											Action<JsonOperation> failure, 
											Action<JsonOperation> @finally )
	{
		// After the remapping in Finish, int11, int12 and int13 are the three achievement flags,
		// so the play record carries them as its int01 to int03 and leaves int04 and int05 null.
		AddStageHistoryPlay( resultType, int11, int12, int13, null, null, null, null, null );
	}
	#endregion
}
}
