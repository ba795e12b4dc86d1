/*
 * Static entry points that build JSON web requests with JsonManager.Create, start them and return
 * the operation, covering main and dialog loading, user registration, login and renaming, play and
 * common history, and ten numbered integer fields of the user. Most calls come in layers: an
 * overload taking Action<T> wraps the caller's callback in a delegate that decodes the response
 * with GetJson, a three-callback overload fills defaults from Utility, and the fullest overload
 * sends the request. The Action<User> wrappers write the decoded user into the static User
 * property, the one piece of state kept here. Calls that need generateId send nothing when it is
 * null or empty; they call failure and then @finally with null and return null.
 */
using UnityEngine;
using System;
using LitJson;
using Cross;

namespace Cross.WebService
{
	public partial class Service
	{
	    #region --------------------
		public static JsonOperation LoadMain()
		{
			// The cast selects the Action<Main> overload; its wrapper still runs but skips the
			// null result, so the request goes out with an empty id and nobody is told the
			// outcome.
			return LoadMain( (Action<Main>)null );
		}
		
		public static JsonOperation LoadMain( Action<Main> result )
		{
			// The wrapper decodes the response as Main and forwards it; when jo is null it
			// forwards null instead of calling GetJson.
			Action<JsonOperation> success = delegate(JsonOperation jo) {
				Main json = jo != null ? jo.GetJson<Main>() : null;
				if ( result != null ) {
					result( json );
				}
			};
			// success and failure stay null and the decoding wrapper is passed in the @finally
			// position, so result is called from that slot rather than from success.
			return LoadMain( null, null, success );
		}
		
		public static JsonOperation LoadMain( Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally )
		{
			// The (int[])null cast binds this call to the params overload in normal form with id
			// null; without it, a three-argument call would resolve to this same method and
			// recurse without end.
			return LoadMain( success, failure, @finally, (int[])null );
		}

		public static JsonOperation LoadMain( Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally, params int[] id )
		{
			// Joins the ids with underscores, e.g. {3, 7, 9} gives "3_7_9" and {4} gives "4"; a
			// null or empty array leaves the empty string, which is still sent as the id value.
			var ids = string.Empty;
			if ( id != null && id.Length > 0 ) {
				int i = 0, length = id.Length;
				for ( ; i < length; ++i ) {
					// Only the first pass sees an empty string, because appending an int always
					// adds at least one character, so every later id gets a leading underscore.
					if ( String.IsNullOrEmpty( ids ) ) {
						ids += id[i];
					}
					else {
						ids += "_" + id[i];
					}
				}
			}
			
			// Create takes the endpoint, the three callbacks and then alternating parameter names
			// and values; here the single pair is id with the joined string.
			JsonOperation jo = JsonManager.Create(	"http://api.game-server.example:8080/HyperDomeWeb/rest/main/loadMain", 
													success, 
													failure, 
													@finally, 
													"id", ids );
			// The operation is started here, so the caller receives one already under way and must
			// pass its callbacks through this method.
			jo.Start();
			return jo;
		}
		#endregion

	    #region --------------------
		public static JsonOperation LoadDialog( Action<DialogJsonObject> result )
		{
			Action<JsonOperation> success = delegate(JsonOperation jo) {
				var json = jo != null ? jo.GetJson<DialogJsonObject>() : null;
				if ( result != null ) {
					result( json );
				}
			};
			// success and failure are left null; only the wrapper in the @finally position reaches
			// the caller.
			return LoadDialog( null, null, success );
		}
		
		public static JsonOperation LoadDialog( Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally )
		{
			// Unlike the other requests in this class, this one carries no user id or stage data,
			// only one fixed name/value pair.
			JsonOperation io = JsonManager.Create(	"http://api.game-server.example:8080/HyperDomeWeb/rest/dialog/loadDialog", 
			                                        success, 
			                                        failure, 
			                                        @finally, 
												"a", "a" );
			// In this class only LoadDialog checks Create's result before starting it; a null io
			// is returned unchanged, so callers must handle null.
			if ( io != null ) {
				io.Start();
			}
			return io;
		}
		#endregion

	    #region --------------------
		/// <summary>
		/// Last user decoded by the Action&lt;User&gt; overloads of UserRegister, UserLogin and
		/// UpdateUserName; it becomes null when an operation is missing or an empty id stops the
		/// request, and only Service can assign it.
		/// </summary>
		public static User User
		{
			get;
			private set;
		}
		
		/// <summary>
		/// Stores the decoded User in the shared property before calling result, so result and
		/// later readers of Service.User see the same object.
		/// </summary>
		public static JsonOperation UserRegister( Action<User> result )
		{
			Action<JsonOperation> success = delegate(JsonOperation jo) {
				// Assignment happens before result runs, so code inside result can already read
				// Service.User.
				User = jo != null ? jo.GetJson<User>() : null;
				if ( result != null ) {
					result( User );
				}
			};
			// The wrapper again goes in the @finally position with success and failure null.
			return UserRegister( null, null, success );
		}
		
		public static JsonOperation UserRegister( Action<JsonOperation> success, Action<JsonOperation> failure, Action<JsonOperation> @finally )
		{
			// Supplies the SIM country code, an empty user name, the app version code and the
			// device model from Utility.
			return UserRegister(	Utility.CountryCodeSim,
									string.Empty,
			                        Utility.VersionCode,
									Utility.DeviceModel,
									success,
									failure,
									@finally );
		}
		
		/// <summary>
		/// There is no id guard here: the request is always created and started, with appVer turned
		/// into text, e.g. 42 is sent as "42".
		/// </summary>
		public static JsonOperation UserRegister( string countryCode,
		                                          string userName,
		                                          int appVer,
		                                          string model,
		                                          Action<JsonOperation> success, 
		                                          Action<JsonOperation> failure, 
		                                          Action<JsonOperation> @finally )
		{
			JsonOperation jo = JsonManager.Create(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/register", 
			                                        success, 
			                                        failure, 
			                                        @finally, 
												"countryCode", countryCode,
												"userName", userName,
												"appVer", appVer.ToString(),
												"model", model );
			jo.Start();
			return jo;
		}

		public static JsonOperation UserLogin( Action<User> result )
		{
			// Uses the id from Utility.GenerateId and the current version code, so an empty stored
			// id ends in result(null).
			return UserLogin( Utility.GenerateId, Utility.VersionCode, result );
		}
		
		public static JsonOperation UserLogin( string generateId, Action<User> result )
		{
			// Only the version code is defaulted here; the caller chooses the id.
			return UserLogin( generateId, Utility.VersionCode, result );
		}
		
		public static JsonOperation UserLogin( string generateId, int appVer, Action<User> result )
		{
			Action<JsonOperation> success = delegate(JsonOperation jo) {
				User = jo != null ? jo.GetJson<User>() : null;
				if ( result != null ) {
					result( User );
				}
			};
			// success and failure are null and the wrapper is the @finally callback, matching the
			// other Action<User> overloads.
			return UserLogin( generateId, appVer, null, null, success );
		}
		
		public static JsonOperation UserLogin( Action<JsonOperation> success, 
		                                       Action<JsonOperation> failure, 
		                                       Action<JsonOperation> @finally )
		{
			// Both id and version come from Utility, so this form is subject to the same empty-id
			// guard below.
			return UserLogin( Utility.GenerateId, Utility.VersionCode, success, failure, @finally );
		}
		
		public static JsonOperation UserLogin( string generateId,
		                                       int appVer,
		                                       Action<JsonOperation> success, 
		                                       Action<JsonOperation> failure, 
		                                       Action<JsonOperation> @finally )
		{
			JsonOperation jo = null;
			// In this path failure is called before @finally, and both receive null rather than an
			// operation.
			if ( string.IsNullOrEmpty(generateId) ) {
				if ( failure != null ) {
					failure( null );
				}
				if ( @finally != null ) {
					@finally( null );
				}
			}
			else {
				// Only the id and the version are sent, the version as text via ToString.
				jo = JsonManager.Create(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/login", 
				                        	success, 
				                        	failure, 
				                        	@finally, 
													"generateId", generateId,
													"appVer", appVer.ToString() );
				jo.Start();
			}
			return jo;
		}
		
		
		public static JsonOperation UpdateUserName( string userName,
		                                           	Action<User> result )
		{
			Action<JsonOperation> success = delegate(JsonOperation jo) {
				// The whole User is replaced, not just its name, with whatever GetJson returns for
				// this response.
				User = jo != null ? jo.GetJson<User>() : null;
				if ( result != null ) {
					result( User );
				}
			};
			// The wrapper is passed as @finally, with success and failure null.
			return UpdateUserName( userName, null, null, success );
		}
		
		public static JsonOperation UpdateUserName( string userName,
		                                           	Action<JsonOperation> success, 
		                                           	Action<JsonOperation> failure, 
		                                           	Action<JsonOperation> @finally )
		{
			// Takes the id from Utility.GenerateId; if that is empty no request goes out.
			return UpdateUserName( Utility.GenerateId, userName, success, failure, @finally );
		}
		
		public static JsonOperation UpdateUserName(	string generateId,
		                                           	string userName,
		                                        	Action<JsonOperation> success, 
		                                        	Action<JsonOperation> failure, 
		                                        	Action<JsonOperation> @finally )
		{
			JsonOperation jo = null;
			// Same guard as UserLogin: failure then @finally get null, nothing is sent and null is
			// returned.
			if ( string.IsNullOrEmpty(generateId) ) {
				if ( failure != null ) {
					failure( null );
				}
				if ( @finally != null ) {
					@finally( null );
				}
			}
			else {
				// The id and the new name are the only pairs; userName is not checked here and
				// goes to Create as given.
				jo = JsonManager.Create(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateUserName", 
				                        	success, 
				                        	failure, 
				                        	@finally, 
													"generateId", generateId,
												"userName", userName );
				jo.Start();
			}
			return jo;
		}
		#endregion

	    #region --------------------
		/// <summary>
		/// 히스토리를 만든다.
		/// </summary>
		public static JsonOperation InsertCommonHistory(	int? type, 
															string string01,
															string string02,
															string string03,
															int? int01,
															int? int02,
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
			// Sends type, three strings and thirty nullable ints as alternating name/value pairs
			// from int01 to int30; the values are passed boxed, without ToString, so how a null
			// entry is encoded is left to Create.
			JsonOperation jo = JsonManager.Create(	"http://api.game-server.example:8080/HyperDomeWeb/rest/history/insertCommonHistory", 
													success, 
													failure, 
													@finally, 
													"type", type, 
													"string01", string01, 
													"string02", string02, 
													"string03", string03, 
													"int01", int01, 
													"int02", int02, 
													"int03", int03, 
													"int04", int04, 
													"int05", int05, 
													"int06", int06, 
													"int07", int07, 
													"int08", int08, 
													"int09", int09, 
													"int10", int10, 
													"int11", int11, 
													"int12", int12, 
													"int13", int13, 
													"int14", int14, 
													"int15", int15, 
													"int16", int16, 
													"int17", int17, 
													"int18", int18, 
													"int19", int19, 
													"int20", int20, 
													"int21", int21, 
													"int22", int22, 
													"int23", int23,
													"int24", int24,
													"int25", int25,
													"int26", int26,
													"int27", int27,
													"int28", int28,
													"int29", int29,
													"int30", int30 );
			jo.Start();
			return jo;
		}
		
		/// <summary>
		/// 스테이지 플레이 이력을 추가
		/// </summary>
		public static JsonOperation AddStageHistoryPlay( int stageId,
														 int stageVer,
														 int playTime,
														 StageResultType resultType,
														 int? int01,
														 int? int02,
														 int? int03,
														 int? int04,
														 int? int05,
														 Action<JsonOperation> success,
														 Action<JsonOperation> failure,
														 Action<JsonOperation> @finally )
		{
			// stageId, stageVer and playTime are passed as boxed ints while resultType goes as the
			// text of its numeric value, e.g. StageResultType.Failure becomes "2".
			JsonOperation jo = JsonManager.Create(	"http://api.game-server.example:8080/HyperDomeWeb/rest/history/addStageHistoryPlay", 
													success, 
													failure, 
													@finally, 
													"stageId", stageId, 
													"stageVer", stageVer, 
													"playTime", playTime, 
													"resultType", ((int)resultType).ToString(), 
													"int01", int01, 
													"int02", int02, 
													"int03", int03, 
													"int04", int04, 
													"int05", int05 );
			jo.Start();
			return jo;
		}

		/// <summary>
		/// 스테이지 플레이 이력을 이어하기 상태로 바꾸는 기능
		/// </summary>
		public static JsonOperation UpdateStageHistoryContinue( int stageId,
		                                                        int stageVer,
		                                                        Action<JsonOperation> success,
		                                                        Action<JsonOperation> failure,
		                                                        Action<JsonOperation> @finally )
		{
			// Both ids are converted with ToString, so they go as text, whereas
			// AddStageHistoryPlay passes the same ids as boxed ints.
			JsonOperation jo = JsonManager.Create(	"http://api.game-server.example:8080/HyperDomeWeb/rest/history/updateStageHistoryContinue", 
													success, 
													failure, 
													@finally, 
												"stageId", stageId.ToString(), 
												"stageVer", stageVer.ToString() );
			jo.Start();
			return jo;
		}
		
		/// <summary>
		/// 날짜가 바뀌었는지 확인해서 바꾸는 메서드
		/// </summary>
		public static JsonOperation UpdateUserDailyHistory(	Action<JsonOperation> success,
		                                                    Action<JsonOperation> failure,
		                                                    Action<JsonOperation> @finally )
		{
			// Uses the id from Utility.GenerateId, so an empty stored id means no request and null
			// callbacks.
			return UpdateUserDailyHistory( Utility.GenerateId, success, failure, @finally );
		}
		
		/// <summary>
		/// 날짜가 바뀌었는지 확인해서 바꾸는 메서드
		/// </summary>
		public static JsonOperation UpdateUserDailyHistory( string generateId,
															Action<JsonOperation> success,
		                                                    Action<JsonOperation> failure,
		                                                    Action<JsonOperation> @finally )
		{
			JsonOperation jo = null;
			// Same empty-id guard as the user calls: nothing is sent, failure then @finally get
			// null, and null is returned.
			if ( string.IsNullOrEmpty(generateId) ) {
				if ( failure != null ) {
					failure( null );
				}
				if ( @finally != null ) {
					@finally( null );
				}
			}
			else {
				// generateId is the only parameter sent with this request.
				jo = JsonManager.Create("http://api.game-server.example:8080/HyperDomeWeb/rest/history/updateUserDailyHistory", 
				                               success, 
				                               failure, 
				                               @finally, 
												"generateId", generateId );
				jo.Start();
			}
			return jo;
		}
		#endregion
		
	    #region --------------------
		/// <summary>
		/// int01 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt01( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			// Each UpdateIntNN pair has this shape: the short form supplies Utility.GenerateId and
			// the long form forwards to UpdateInt with its fixed index.
			return UpdateInt01(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		
		/// <summary>
		/// int01 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt01(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			// Index 1 selects the int01 endpoint and field inside UpdateInt.
			return UpdateInt(	1,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}
		
		/// <summary>
		/// int02 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt02( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			return UpdateInt02(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		/// <summary>
		/// int02 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt02(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			// Index 2 selects the int02 endpoint and field; the later pairs continue the same
			// numbering up to 10.
			return UpdateInt(	2,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}
		
		/// <summary>
		/// int03 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt03( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			return UpdateInt03(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		/// <summary>
		/// int03 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt03(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			return UpdateInt(	3,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}

		/// <summary>
		/// int04 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt04( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			return UpdateInt04(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		/// <summary>
		/// int04 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt04(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			return UpdateInt(	4,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}

		/// <summary>
		/// int05 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt05( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			return UpdateInt05(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		/// <summary>
		/// int05 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt05(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			return UpdateInt(	5,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}

		/// <summary>
		/// int06 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt06( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			return UpdateInt06(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		/// <summary>
		/// int06 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt06(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			return UpdateInt(	6,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}

		/// <summary>
		/// int07 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt07( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			return UpdateInt07(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		/// <summary>
		/// int07 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt07(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			return UpdateInt(	7,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}

		/// <summary>
		/// int08 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt08( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			return UpdateInt08(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		/// <summary>
		/// int08 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt08(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			return UpdateInt(	8,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}

		/// <summary>
		/// int09 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt09( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			return UpdateInt09(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		/// <summary>
		/// int09 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt09(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			return UpdateInt(	9,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}

		/// <summary>
		/// int10 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt10( int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			return UpdateInt10(	Utility.GenerateId,
			                   	value,
			                   	success, 
		                        failure, 
		                        @finally );
		}
		/// <summary>
		/// int10 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt10(	string generateId,
													int value,
													Action<JsonOperation> success, 
			                                   		Action<JsonOperation> failure, 
			                                   		Action<JsonOperation> @finally )
		{
			// Index 10 is the highest value the dispatcher below accepts.
			return UpdateInt(	10,
			                 	generateId,
			                 	value,
		                     	success, 
		                     	failure, 
		                     	@finally );
		}

		/// <summary>
		/// intXX 에 value 를 수정
		/// </summary>
		public static JsonOperation UpdateInt( 	int index,
												string generateId,
												int value,
												Action<JsonOperation> success, 
			                                   	Action<JsonOperation> failure, 
			                                   	Action<JsonOperation> @finally )
		{
			// Maps index 1 to 10 to a matching endpoint and field name, e.g. 7 gives the
			// updateInt07 endpoint with field int07, then hands both to the string-based overload.
			switch ( index ) {
				case 1:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt01",
					                 	"int01",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
				case 2:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt02",
					                 	"int02",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
				case 3:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt03",
					                 	"int03",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
				case 4:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt04",
					                 	"int04",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
				case 5:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt05",
					                 	"int05",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
				case 6:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt06",
					                 	"int06",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
				case 7:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt07",
					                 	"int07",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
				case 8:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt08",
					                 	"int08",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
				case 9:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt09",
					                 	"int09",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
				case 10:
					return UpdateInt(	"http://api.game-server.example:8080/HyperDomeWeb/rest/user/updateInt10",
					                 	"int10",
					                 	generateId,
										value,
										success,
										failure,
										@finally );
			}
			// An index outside 1..10 ends here: no request is made and none of the callbacks is
			// called, unlike the empty-id path where failure and @finally still run.
			return null;
		}
		
		/// <summary>
		/// 유저 필드에 있는 숫자 하나 수정
		/// </summary>
		public static JsonOperation UpdateInt(	string url,
												string post,
												string generateId,
												int value,
		                                        Action<JsonOperation> success, 
		                                        Action<JsonOperation> failure, 
		                                        Action<JsonOperation> @finally )
		{
			// post is the field name under which value is sent, such as int03.
			JsonOperation jo = null;
    		// Empty or null id: failure then @finally get null and null is returned, so an
    		// UpdateIntNN call can return null either here or from an unknown index.
    		if ( string.IsNullOrEmpty(generateId) ) {
  				if ( failure != null ) {
  					failure( null );
  				}
  				if ( @finally != null ) {
  					@finally( null );
  				}
    		}
    		else {
				// Sends generateId plus one pair named by post, with value as text, e.g.
				// UpdateInt03(15, ...) posts int03 with "15".
				jo = JsonManager.Create(	url, 
				                        success, 
				                        failure, 
				                        @finally, 
										"generateId", generateId,
										post, value.ToString() );
				jo.Start();
			}
			return jo;
		}
		#endregion
	}
}
