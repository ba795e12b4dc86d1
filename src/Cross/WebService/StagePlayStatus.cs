/*
 * A MonoBehaviour base that times one stage play and reports its end to the server through
 * Service. Play stores the stage id and version, resets the timer and hooks Timer into the update
 * delegate, which Unity's per-frame Update invokes; Pause and Resume unhook and rehook it. Finish,
 * guarded by the play flag, stops the timer and sends two requests in order: the subclass's
 * FinishExecute, then a common history record. If the object is disabled or destroyed, or the
 * application quits, while play is still set, Interruption sends one Interruption play record
 * instead.
 */
using UnityEngine;
using LitJson;
using System;
using Cross;
using Cross.WebService;

namespace Cross.WebService
{
public abstract class StagePlayStatus : MonoBehaviour
{
	/// <summary>
	/// 각 프로젝트에 맞는 AddHistory 를 호출
	/// </summary>
	protected abstract void FinishExecute(	Service.StageResultType resultType, 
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
											Action<JsonOperation> @finally );

	/// <summary>
	/// Set by Play and read whenever a record is sent, including as int01 and int02 of the common
	/// history.
	/// </summary>
	protected int stageId;
	protected int stageVer;
	/// <summary>
	/// Elapsed play time in seconds, summed from Time.deltaTime while Timer is hooked; records
	/// truncate it, so 12.9 seconds is sent as 12.
	/// </summary>
	protected float time;
	/// <summary>
	/// Per-frame callbacks run by Update; in this class only Timer is added to it, and Finish
	/// clears it to null.
	/// </summary>
	protected Action update;
	/// <summary>
	/// Set once an interruption record has been sent; Play resets it for the next stage.
	/// </summary>
	protected bool interruption;
	/// <summary>
	/// True between Play and the first Finish or Interruption; both return early when it is false,
	/// so whichever runs first is the only one that reports.
	/// </summary>
	protected bool play;
    #region --------------------

	/// <summary>
	/// Calling Play again restarts timing from zero for the new stage without sending anything for
	/// the previous one.
	/// </summary>
	public virtual void Play( int stageId, int stageVer )
	{
		this.stageId = stageId;
		this.stageVer = stageVer;

		time = 0.0f;
		interruption = false;
		// Removing before adding keeps exactly one Timer subscription, so a repeated Play does not
		// make time advance twice per frame.
		update -= Timer;
		update += Timer;
		play = true;
	}

	/// <summary>
	/// The null check covers the time before Play, after Pause removed the last subscriber, and
	/// after Finish.
	/// </summary>
	void Update()
	{
		if ( update != null ) {
			update( );
		}
	}
	
	void Timer()
	{
		time += Time.deltaTime;
	}
	
	/// <summary>
	/// Only unhooks Timer; play stays true, so Finish and Interruption still report while paused,
	/// using the time reached so far.
	/// </summary>
	public void Pause()
	{
		update -= Timer;
	}
	
	public void Resume()
	{
		// Same remove-then-add as Play, so calling Resume on a running timer does not
		// double-count.
		update -= Timer;
		update += Timer;
	}

	/// <summary>
	/// 플레이한 이력을 추가
	/// </summary>
	protected virtual void AddStageHistoryPlay(	Service.StageResultType resultType, 
												int? int01,
												int? int02,
												int? int03,
												int? int04,
												int? int05,
												Action<JsonOperation> success, 
												Action<JsonOperation> failure, 
												Action<JsonOperation> @finally )
	{
		// Reports stageId, stageVer and the truncated time together with up to five extra values
		// chosen by the subclass.
		Service.AddStageHistoryPlay(	stageId,
										stageVer,
										(int)time,
										resultType,
										int01,
										int02,
										int03,
										int04,
										int05,
										success,
										failure,
										@finally );
	}

	/// <summary>
	/// 공용 이력을 쌓는다.
	/// </summary>
	protected virtual void InsertCommonHistory(	string string02, 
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
		// Sends type 1 with Utility.GenerateId as string01 and this stage's id and version as
		// int01 and int02, which is why the parameters taken here start at string02 and int03.
		Service.InsertCommonHistory(	1,
										Utility.GenerateId,
										string02,
										string03,
										stageId,
										stageVer,
										int03,
										int04,
										int05,
										int06,
										int07,
										int08,
										int09,
										int10,
										int11,
										int12,
										int13,
										int14,
										int15,
										int16,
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
	
	public virtual void Finish(	Service.StageResultType resultType, 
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
		// Only the first Finish after Play reports anything; later calls, or a call after
		// Interruption, return here.
		if ( !play ) {
			return;
		}
		play = false;
		// Clearing the whole delegate stops the timer, so time keeps the value AddStageHistoryPlay
		// reads.
		update = null;

		// The subclass record is sent first, then the common history; the same success, failure
		// and @finally callbacks are passed to both requests.
		FinishExecute(	resultType,
						string02,
						string03,
						int03,
						int04,
						int05,
						int06,
						int07,
						int08,
						int09,
						int10,
						int11,
						int12,
						int13,
						int14,
						int15,
						int16,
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
		
		InsertCommonHistory(string02,
		                    string03,
		                    int03,
		                    int04,
		                    int05,
		                    int06,
		                    int07,
		                    int08,
		                    int09,
		                    int10,
		                    int11,
		                    int12,
		                    int13,
		                    int14,
		                    int15,
		                    int16,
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

	public virtual void Interruption()
	{
		if ( !play ) {
			return;
		}
		play = false;
		if ( interruption ) {
			return;
		}
		// Sends an Interruption record with the truncated time, zeros for the five extra values
		// and no callbacks, so its outcome reaches no caller.
		interruption = true;
		// 중단인 경우 특별하게 남길 이력이 없다면 이 코드만으로 처리
		Service.AddStageHistoryPlay(	stageId,
		                            	stageVer,
		                            	(int)time,
		                            	Service.StageResultType.Interruption,
		                            	0,
		                            	0,
		                            	0,
		                            	0,
		                            	0,
										null,
										null,
										null );
	}
	
	/// <summary>
	/// OnDestroy, OnDisable and OnApplicationQuit all route to Interruption, and the play flag lets
	/// only the first of them send a record, e.g. disable followed by destroy gives one request.
	/// </summary>
	void OnDestroy()
	{
		Interruption();
	}
	
	void OnDisable()
	{
		Interruption();
	}
	
	void OnApplicationQuit()
	{
		Interruption();
	}
	#endregion
}
}
