/*
 * Checks the request side of the protocol. Each call on a request handler serializes its request
 * with short keys (R01, R02, and so on) into a CommandData carrying the command name and a seed,
 * then queues it. Seeds start at 1 and rise by one for each accepted request until ResetSeed. A
 * third waiting request from a new call is dropped without taking a seed, but Enqueue accepts a
 * retried CommandData beyond that limit. Dequeue on an empty queue throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using BraveRix;
using GarmeLia.Client;
using SytaLin;
using Xunit;

namespace Game.Tests
{
	public class ProtocolRequestTests
	{
		static CLoginRequest LoginRequest()
		{
			CLoginRequest request = new CLoginRequest();
			request.i32ShardID = 3;
			request.i64PID = 1234567890123;
			request.strName = "Name";
			request.strProfileURL = "http://profile";
			request.StoreType = eStoreType.eStoreType_IOS;
			request.strLanguageCode = "Ko";
			request.strDeviceID = "Device";
			request.strInstallAppName = "App";
			return request;
		}

		/// <summary>
		/// JsonData holds text, and MiniJSON parses it into a dictionary whose whole numbers are
		/// longs.
		/// </summary>
		static Dictionary<string, object> Read(CommandData data)
		{
			return (Dictionary<string, object>)MiniJSON.Json.Deserialize(data.JsonData);
		}

		[Fact]
		public void LoginQueuesTheRequestUnderTheSerializerKeys()
		{
			MuhanServer_RequestHandler handler = new MuhanServer_RequestHandler();
			handler.Login(LoginRequest());

			CommandData data = handler.Dequeue();
			Dictionary<string, object> json = Read(data);
			Assert.Equal("Login", data.Command);
			Assert.Equal(1, data.Seed);
			// The keys follow the order in which the request's fields are set: R01 holds the shard
			// ID, R02 the PID, up to R08 for the app name. Numbers and enums come back as long.
			Assert.Equal(3L, json["R01"]);
			Assert.Equal(1234567890123L, json["R02"]);
			Assert.Equal("Name", json["R03"]);
			Assert.Equal("http://profile", json["R04"]);
			Assert.Equal((long)eStoreType.eStoreType_IOS, json["R05"]);
			Assert.Equal("Ko", json["R06"]);
			Assert.Equal("Device", json["R07"]);
			Assert.Equal("App", json["R08"]);
			Assert.True(handler.Empty());
		}

		[Fact]
		public void QueuedRequestsReadBackThroughTheirDeserializers()
		{
			MuhanServer_RequestHandler handler = new MuhanServer_RequestHandler();
			CRegistrationRequest registration = new CRegistrationRequest();
			registration.ePlatformType = EPLATFORM_TYPE.ePlatformType_FaceBook;
			registration.storeType = eStoreType.eStoreType_Amazon;
			registration.strUID = "Guest-1";
			// A full date with a time of day checks that the local time survives serialization to
			// the second.
			registration.dtLocalTime = new DateTime(2026, 12, 13, 11, 30, 15);
			handler.Registration(registration);
			handler.Login(LoginRequest());

			CRegistrationRequest registrationRead = new CRegistrationRequest();
			JsonConvert.Deserialize_CRegistrationRequest(ref registrationRead, Read(handler.Dequeue()));
			CLoginRequest loginRead = new CLoginRequest();
			JsonConvert.Deserialize_CLoginRequest(ref loginRead, Read(handler.Dequeue()));

			Assert.Equal(EPLATFORM_TYPE.ePlatformType_FaceBook, registrationRead.ePlatformType);
			Assert.Equal(eStoreType.eStoreType_Amazon, registrationRead.storeType);
			Assert.Equal("Guest-1", registrationRead.strUID);
			Assert.Equal(registration.dtLocalTime, registrationRead.dtLocalTime);
			Assert.Equal(eStoreType.eStoreType_IOS, loginRead.StoreType);
			Assert.Equal(1234567890123L, loginRead.i64PID);
			Assert.Equal("App", loginRead.strInstallAppName);
		}

		[Fact]
		public void SeedsCountFromOneAndResetSeedStartsThemAgain()
		{
			MuhanServer_RequestHandler handler = new MuhanServer_RequestHandler();
			handler.ClickCrossPromotionBanner(new NoneRequest());
			handler.ClickCrossPromotionBanner(new NoneRequest());
			Assert.Equal(1, handler.Dequeue().Seed);
			Assert.Equal(2, handler.Dequeue().Seed);

			handler.ResetSeed();
			handler.ClickCrossPromotionBanner(new NoneRequest());
			Assert.Equal(1, handler.Dequeue().Seed);
		}

		[Fact]
		public void AThirdWaitingRequestIsDroppedWithoutTakingASeed()
		{
			MuhanServer_RequestHandler handler = new MuhanServer_RequestHandler();
			handler.Login(LoginRequest());
			handler.ClickCrossPromotionBanner(new NoneRequest());
			// Two requests are already waiting, so this third call is dropped.
			handler.ProgressTutorial(new CProgressTutorialRequest());

			Assert.Equal("Login", handler.Dequeue().Command);
			Assert.Equal("ClickCrossPromotionBanner", handler.Dequeue().Command);
			Assert.True(handler.Empty());

			handler.ProgressTutorial(new CProgressTutorialRequest());
			// The dropped call took no seed, so the next request gets 3, following 1 and 2.
			Assert.Equal(3, handler.Dequeue().Seed);
		}

		[Fact]
		public void ARetriedRequestGoesBackAsItWasPastTheLimit()
		{
			MuhanServer_RequestHandler handler = new MuhanServer_RequestHandler();
			handler.Login(LoginRequest());
			CommandData retried = handler.Dequeue();
			handler.ClickCrossPromotionBanner(new NoneRequest());
			handler.ClickCrossPromotionBanner(new NoneRequest());

			// Enqueue is used as a retry would use it: the queue already holds two requests, yet
			// this one is accepted and keeps its seed of 1.
			handler.Enqueue(retried);

			handler.Dequeue();
			handler.Dequeue();
			// Assert.Same shows that the very object that was put back is returned, not a copy of
			// it.
			Assert.Same(retried, handler.Dequeue());
			Assert.Equal(1, retried.Seed);
		}

		[Fact]
		public void DequeueOnAnEmptyQueueThrows()
		{
			Assert.Throws<InvalidOperationException>(() => new MuhanServer_RequestHandler().Dequeue());
		}

		[Fact]
		public void CommunityRequestsShareTheQueueRules()
		{
			MuhanCommunityServer_RequestHandler handler = new MuhanCommunityServer_RequestHandler();
			handler.LoadPvPBattleInfo(new NoneRequest());

			CommandData data = handler.Dequeue();
			Assert.Equal("LoadPvPBattleInfo", data.Command);
			Assert.Equal(1, data.Seed);
			// A NoneRequest serializes to an empty object.
			Assert.Empty(Read(data));
		}
	}
}
