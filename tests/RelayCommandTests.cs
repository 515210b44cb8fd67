/*
 * Tests for the generic and plain RelayCommand: Execute hands the parameter to the action, and the
 * plain command drops it. CanExecute is true when there is no predicate and otherwise gives the
 * predicate's result. A null action throws ArgumentNullException, and the generic command rejects
 * a parameter that is not of its type.
 */
using System;
using Xunit;

public class RelayCommandTests
{
    [Fact]
    public void ExecuteHandsTheParameterToTheAction()
    {
        string received = null;
        new RelayCommand<string>(parameter => received = parameter).Execute("Save");
        Assert.Equal("Save", received);

        bool ran = false;
        new RelayCommand(() => ran = true).Execute("ignored");
        Assert.True(ran);
    }

    [Fact]
    public void CanExecuteFollowsThePredicate()
    {
        Assert.True(new RelayCommand<string>(parameter => { }).CanExecute(null));
        Assert.False(new RelayCommand<string>(parameter => { }, () => false).CanExecute("Save"));
        Assert.True(new RelayCommand(() => { }).CanExecute(null));
        Assert.False(new RelayCommand(() => { }, () => false).CanExecute(null));
    }

    [Fact]
    public void ANullActionIsRefused()
    {
        Assert.Throws<ArgumentNullException>(() => new RelayCommand<string>(null));
        Assert.Throws<ArgumentNullException>(() => new RelayCommand<string>(null, () => true));
        Assert.Throws<ArgumentNullException>(() => new RelayCommand(null));
        Assert.Throws<ArgumentNullException>(() => new RelayCommand(null, () => true));
    }

    [Fact]
    public void AParameterOfTheWrongTypeThrows()
    {
        var command = new RelayCommand<int>(parameter => { });
        Assert.Throws<InvalidCastException>(() => command.Execute("one"));
        // Null cannot become an int, so the expected exception is NullReferenceException, which is
        // what unboxing null throws.
        Assert.Throws<NullReferenceException>(() => command.Execute(null));
    }
}
