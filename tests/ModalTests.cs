/*
 * Tests the modal components with bUnit through a Host page. Host parameters open pop-ups, and its
 * references Error, Outer and Container are called directly. Each test renders Host, changes a
 * flag by re-rendering, then queries the markup: a `.modalContainer` backdrop wrapping a box with
 * header, body and footer parts. Calls into components go through InvokeAsync so they run on the
 * renderer's dispatcher, and WaitForAssertion covers updates that land after a call returns. The
 * last test stubs the JS module instead of rendering anything.
 */
namespace com.evrivo.lib.modals.Tests;

using Bunit;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// xUnit builds a new instance for each test, so each test gets a fresh renderer and JSInterop stub
/// from BunitContext.
/// </summary>
public class ModalTests : BunitContext
{
    [Fact]
    public void Component1_RendersItsBlock()
    {
        var cut = Render<Component1>();
        // The test only requires the library name to appear somewhere in the block's text.
        Assert.Contains("com.evrivo.lib.modals", cut.Find("div.my-component").TextContent);
    }

    [Fact]
    public void LayoutPopUp_ShowsTitleBodyFooter_ThenHides()
    {
        var cut = Render<Host>();
        cut.Render(p => p.Add(h => h.ShowA, true));
        Assert.Equal("A", cut.Find(".modalContainer .headerPopUp h3").TextContent);
        Assert.Equal("body A", cut.Find(".modalContainer .bodyPopUp").TextContent);
        Assert.Equal("footer A", cut.Find(".modalContainer .footerPopUp").TextContent);

        cut.Render(p => p.Add(h => h.ShowA, false));
        // Hiding removes the backdrop from the markup entirely.
        Assert.Empty(cut.FindAll(".modalContainer"));
    }

    [Fact]
    public void LayoutPopUp_WithEmptyTitle_ShowsTitleRender()
    {
        // With an empty Title, the header shows the TitleRender markup and no h3.
        var cut = Render<Host>(p => p.Add(h => h.Title, "").Add(h => h.TitleRender, "<em>rendered</em>"));
        cut.Render(p => p.Add(h => h.ShowA, true));
        Assert.Equal("rendered", cut.Find(".headerPopUp em").TextContent);
        Assert.Empty(cut.FindAll(".headerPopUp h3"));
    }

    [Fact]
    public void TwoPopUps_StackInOpeningOrder()
    {
        var cut = Render<Host>();
        cut.Render(p => p.Add(h => h.ShowA, true));
        cut.Render(p => p.Add(h => h.ShowB, true));
        var backdrops = cut.FindAll(".modalContainer");
        // Z-index starts at 1000 and rises by one per opened pop-up, so A gets 1000 and B gets
        // 1001; only the first backdrop carries firstModalContainer.
        Assert.Equal(new[] { "z-index: 1000", "z-index: 1001" }, backdrops.Select(b => b.GetAttribute("style")));
        Assert.Equal(new[] { true, false }, backdrops.Select(b => b.ClassList.Contains("firstModalContainer")));
        // The exact class string is compared, so any extra class on either box fails this test.
        Assert.All(backdrops, b => Assert.Equal("modalEvrivo mediumModal", b.Children[0].ClassName));
        Assert.Equal("B", backdrops[1].QuerySelector("h3").TextContent);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task OutsideClick_ClosesOnlyWhenAllowed(bool outside)
    {
        var cut = Render<Host>(p => p.Add(h => h.Outside, outside));
        cut.Render(p => p.Add(h => h.ShowA, true));
        // Le stopPropagation de la boîte arrête le clic avant le fond.
        await Assert.ThrowsAsync<MissingEventHandlerException>(() => cut.Find(".bodyPopUp").ClickAsync(new()));
        // Whatever Outside is set to, the click inside the box leaves the single pop-up open.
        Assert.Single(cut.FindAll(".modalContainer"));

        await cut.Find(".modalContainer").ClickAsync(new());
        // The backdrop click closes the pop-up only when Outside is true: true leaves 0 backdrops,
        // false leaves 1.
        Assert.Equal(outside ? 0 : 1, cut.FindAll(".modalContainer").Count);
        // La fermeture atteint le drapeau de la page, et un nouveau rendu de la page ne la rouvre pas.
        Assert.Equal(!outside, cut.Instance.ShowA);
        cut.Render();
        Assert.Equal(outside ? 0 : 1, cut.FindAll(".modalContainer").Count);
    }

    [Fact]
    public async Task PopUpError_ShowsMessage_AndOkClosesThroughBinding()
    {
        // ErrorParameters is keyed by parameter name, and the message's newline comes through
        // unchanged in the text content.
        var cut = Render<Host>(p => p.Add(h => h.ErrorParameters, new() { ["Message"] = "line 1\nline 2" }));
        cut.Render(p => p.Add(h => h.ShowError, true));
        Assert.Equal("Erreur", cut.Find(".modalContainer h3").TextContent);
        Assert.Equal("line 1\nline 2", cut.Find(".bodyPopUp div").TextContent);

        // Without OnClickOk, the OK button closes the pop-up by writing false back to ShowError.
        await cut.Find(".footerPopUp button").ClickAsync(new());
        Assert.False(cut.Instance.ShowError);
        Assert.Empty(cut.FindAll(".modalContainer"));
    }

    [Fact]
    public async Task PopUpError_OnClickOk_ReplacesTheClose()
    {
        var clicked = false;
        // When OnClickOk is given, it runs instead of the default close, so the pop-up stays open.
        var cut = Render<Host>(p => p.Add(h => h.ErrorParameters, new() { ["OnClickOk"] = (Action)(() => clicked = true) }));
        cut.Render(p => p.Add(h => h.ShowError, true));
        await cut.Find(".footerPopUp button").ClickAsync(new());
        Assert.True(clicked);
        Assert.Single(cut.FindAll(".modalContainer"));
    }

    [Fact]
    public void PopUpError_GivenClasses_ReachTheMarkup()
    {
        // Each class lands on its own part: ModalClass on the box, BodyClass on the body and
        // FooterClass on the footer. The message div and the button sit inside them.
        var cut = Render<Host>(p => p.Add(h => h.ErrorParameters, new() { ["BodyClass"] = "body", ["FooterClass"] = "footer", ["ModalClass"] = "small" }));
        cut.Render(p => p.Add(h => h.ShowError, true));
        Assert.Equal("Erreur", cut.Find(".modalEvrivo.small .headerPopUp").TextContent);
        Assert.NotNull(cut.Find(".modalEvrivo.small .body div"));
        Assert.NotNull(cut.Find(".modalEvrivo.small .footer button"));
    }

    [Fact]
    public async Task ShowException_OpensWithTheMessage_AndOkCloses()
    {
        var cut = Render<Host>();
        // ShowException opens the error pop-up without any flag and shows the exception's Message.
        await cut.InvokeAsync(() => cut.Instance.Error.ShowException(new InvalidOperationException("failed")));
        Assert.Equal("failed", cut.Find(".bodyPopUp div").TextContent);

        await cut.Find(".footerPopUp button").ClickAsync(new());
        Assert.Empty(cut.FindAll(".modalContainer"));
    }

    [Fact]
    public async Task NestedPopUp_StacksAbove_AndOkClosesOnlyIt()
    {
        var cut = Render<Host>();
        cut.Render(p => p.Add(h => h.ShowA, true));
        cut.Render(p => p.Add(h => h.ShowNested, true));
        // After ShowNested is set and Outer.Update() is called, the nested pop-up takes the next
        // z-index, 1001, one above A.
        await cut.InvokeAsync(() => cut.Instance.Outer.Update());
        var nested = cut.Find(".modalContainer[style='z-index: 1001']");
        Assert.Equal("nested", nested.QuerySelector(".bodyPopUp div").TextContent);

        await nested.QuerySelector("button").ClickAsync(new());
        // The nested OK closes only the nested pop-up, and that update can land after the click
        // returns, so A is left alone at 1000.
        cut.WaitForAssertion(() => Assert.Equal("z-index: 1000", Assert.Single(cut.FindAll(".modalContainer")).GetAttribute("style")));
        Assert.True(cut.Instance.ShowA);
        Assert.False(cut.Instance.ShowNested);
    }

    [Fact]
    public async Task Clear_ClosesEveryPopUp_ThatOpensAgainAfterwards()
    {
        var cut = Render<Host>();
        cut.Render(p => p.Add(h => h.ShowA, true).Add(h => h.ShowError, true));
        // Clear closes every open pop-up and writes false to both bound flags.
        await cut.InvokeAsync(() => cut.Instance.Container.Clear());
        cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".modalContainer")));
        Assert.False(cut.Instance.ShowA || cut.Instance.ShowError);

        cut.Render(p => p.Add(h => h.ShowA, true));
        await cut.InvokeAsync(() => cut.Instance.Error.ShowException(new Exception("again")));
        // After Clear, pop-ups open again: A by its flag and the error by a call, giving two
        // backdrops.
        cut.WaitForAssertion(() => Assert.Equal(2, cut.FindAll(".modalContainer").Count));
    }

    [Fact]
    public void PopUp_ShownAtFirstRender_Appears()
    {
        var cut = Render<Host>(p => p.Add(h => h.ShowA, true));
        // A flag that is already true at the first render must also show the pop-up, possibly on a
        // later render.
        cut.WaitForAssertion(() => Assert.Equal("A", cut.Find(".modalContainer h3").TextContent));
    }

    [Fact]
    public async Task Prompt_ReturnsTheModuleAnswer()
    {
        // The stub answers only showPrompt called with "question" on this exact module path.
        var module = JSInterop.SetupModule("./_content/com.evrivo.lib.modals/exampleJsInterop.js");
        module.Setup<string>("showPrompt", "question").SetResult("answer");
        await using var interop = new ExampleJsInterop(JSInterop.JSRuntime);
        Assert.Equal("answer", await interop.Prompt("question"));
    }
}
