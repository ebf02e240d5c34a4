/*
 * Tests the static Messenger classes, one class per callback arity. The tests cover run order,
 * removal by the same delegate, one signature per event name, and the exceptions for signature
 * mismatches and for a required listener that is missing. The event table is static and shared
 * across tests, so the constructor starts each test from TestGame.Fresh.
 */
using System.Collections.Generic;
using Xunit;

public class MessengerTests
{
    public MessengerTests() { TestGame.Fresh(); }

    [Fact]
    public void ListenersRunInOrderAndARemovedOneDoesNot()
    {
        var heard = new List<string>();
        // The delegate is kept in a variable because removal needs that same delegate instance.
        Callback<string, int> first = (s, i) => heard.Add("first " + s + i);
        Messenger<string, int>.AddListener("ev", first);
        Messenger<string, int>.AddListener("ev", (s, i) => heard.Add("second " + s + i));
        Messenger<string, int>.Broadcast("ev", "a", 1);
        Messenger<string, int>.RemoveListener("ev", first);
        Messenger<string, int>.Broadcast("ev", "b", 2);
        Assert.Equal(new[] { "first a1", "second a1", "second b2" }, heard);
    }

    [Fact]
    public void EveryArityDeliversItsArguments()
    {
        var heard = new List<string>();
        Messenger.AddListener("zero", () => heard.Add("0"));
        Messenger<int>.AddListener("one", a => heard.Add("1:" + a));
        Messenger<int, int, int>.AddListener("three", (a, b, c) => heard.Add("3:" + a + b + c));
        Messenger.Broadcast("zero");
        Messenger<int>.Broadcast("one", 7);
        Messenger<int, int, int>.Broadcast("three", 1, 2, 3);
        Assert.Equal(new[] { "0", "1:7", "3:123" }, heard);
    }

    [Fact]
    public void ANameUsedWithTwoSignaturesThrows()
    {
        // The first signature added binds the name, so a zero-argument add, an int broadcast and
        // an int removal must each throw.
        Messenger<string>.AddListener("ev", s => { });
        Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.AddListener("ev", () => { }));
        Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger<int>.Broadcast("ev", 1));
        Assert.Throws<MessengerInternal.ListenerException>(() => Messenger<int>.RemoveListener("ev", i => { }));
    }

    [Fact]
    public void BroadcastWithoutListenerIsQuietUnlessOneIsRequired()
    {
        // ShowFirst has no listener after a fresh start, so a plain broadcast passes quietly,
        // while REQUIRE_LISTENER makes the same broadcast throw.
        Messenger.Broadcast("ShowFirst");
        Assert.Throws<MessengerInternal.BroadcastException>(() => Messenger.Broadcast("ShowFirst", MessengerMode.REQUIRE_LISTENER));
        // Removing the last listener must drop the name from eventTable, so a second removal
        // throws.
        Callback last = () => { };
        Messenger.AddListener("once", last);
        Messenger.RemoveListener("once", last);
        Assert.False(MessengerInternal.eventTable.ContainsKey("once"));
        Assert.Throws<MessengerInternal.ListenerException>(() => Messenger.RemoveListener("once", last));
    }
}
