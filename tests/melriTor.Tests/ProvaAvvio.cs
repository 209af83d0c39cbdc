using Xunit;
namespace melriTor.Tests;
public class ProvaAvvio { [Fact] public void Vero() => Assert.True(true); }
