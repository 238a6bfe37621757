/*
 * Checks the network manager against the test server: a dev login round trip, typed packet
 * serialization, a system notice answer, and a post that keeps failing until the game falls back
 * to the title scene.
 */
using System.Net;
using System.Net.Sockets;
using Common.Packet;
using Common.Util;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	[Fact]
	public void DevLoginGoesThroughThePosterAndTheAnsweredMemberLands()
	{
		Session.Start();
		Assert.True(DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_LOGIN_DEV_SYN());
		Assert.True(Host.RunUntil(() => DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.LoginDevSuccess, 600));
		Assert.NotEqual(0, DRDataStorageMgr.instance.UserNo);
		Assert.Equal(10001, DRDataStorageMgr.instance.GetEquipItemInfo().m_iCharIndex);
	}

	[Fact]
	public void PacketBytesReadBackAsTheirOwnTypesOnly()
	{
		// Deserialize<T> yields the packet when it is a T and null otherwise, so the bytes of one
		// packet never read as another.
		byte[] bytes = Encrypter.Serialize(new PACKET_CG_AUTH_LOGIN_DEV_SYN());
		Assert.IsType<PACKET_CG_AUTH_LOGIN_DEV_SYN>(Encrypter.Deserialize<PACKET_BASE>(bytes));
		Assert.NotNull(Encrypter.Deserialize<PACKET_CG_AUTH_LOGIN_DEV_SYN>(bytes));
		Assert.Null(Encrypter.Deserialize<PACKET_CG_AUTH_LOGIN_DEV_ACK>(bytes));
	}

	[Fact]
	public void ASystemAnswerReachesItsHandlerAndTheQueueGoesOn()
	{
		Session.Start();
		DRNetworkMgr.instance.SEND_PACKET_CG_SYSTEM_REQUEST_NOTICE_SYN();
		Assert.True(Host.RunUntil(() => DRNetworkMgr.instance.currentAckEvent == DRNetworkMgr.Packet_Ack_Event.Notice_And_EventInfoAckSuccess, 600));
	}

	[Fact]
	public void APostThatKeepsFailingEndsInDisconnect()
	{
		Session.Start();
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		// Port 0 takes a free port; stopping the listener leaves nothing on it, so every post
		// fails.
		int closed = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		WWW.HostMap["203.0.113.121:57311"] = "127.0.0.1:" + closed;
		try
		{
			DRNetworkMgr.instance.SEND_PACKET_CG_AUTH_LOGIN_DEV_SYN();
			Assert.True(Host.RunUntil(() => Application.loadedLevelName == "title", 5000));
			Assert.NotEqual(DRNetworkMgr.Packet_Ack_Event.LoginDevSuccess, DRNetworkMgr.instance.currentAckEvent);
		}
		finally
		{
			// The server entry is restored even on failure so later tests reach the session
			// server.
			WWW.HostMap["203.0.113.121:57311"] = "127.0.0.1:" + Session.Port;
		}
	}
}
