namespace com.evrivo.lib.modals.Tests;

using Bunit;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

public class ModalTests : BunitContext
{
    private IRenderedComponent<Host> RenderHost(Action<ComponentParameterCollectionBuilder<Host>> parameters = null) => Render(parameters);

    [Fact]
    public void Component1_RendersItsBlock()
    {
        var cut = Render<Component1>();
        Assert.Contains("com.evrivo.lib.modals", cut.Find("div.my-component").TextContent);
    }

    [Fact]
    public void LayoutPopUp_ShowsTitleBodyFooter_ThenHides()
    {
        var cut = RenderHost();
        cut.Render(p => p.Add(h => h.ShowA, true));
        Assert.Equal("A", cut.Find(".modalContainer .headerPopUp h3").TextContent);
        Assert.Equal("body A", cut.Find(".modalContainer .bodyPopUp").TextContent);
        Assert.Equal("footer A", cut.Find(".modalContainer .footerPopUp").TextContent);

        cut.Render(p => p.Add(h => h.ShowA, false));
        Assert.Empty(cut.FindAll(".modalContainer"));
    }

    [Fact]
    public void LayoutPopUp_WithEmptyTitle_ShowsTitleRender()
    {
        var cut = RenderHost(p => p.Add(h => h.Title, "").Add(h => h.TitleRender, "<em>rendered</em>"));
        cut.Render(p => p.Add(h => h.ShowA, true));
        Assert.Equal("rendered", cut.Find(".headerPopUp em").TextContent);
        Assert.Empty(cut.FindAll(".headerPopUp h3"));
    }

    [Fact]
    public void TwoPopUps_StackInOpeningOrder()
    {
        var cut = RenderHost();
        cut.Render(p => p.Add(h => h.ShowA, true));
        cut.Render(p => p.Add(h => h.ShowB, true));
        var backdrops = cut.FindAll(".modalContainer");
        Assert.Equal(new[] { "z-index: 1000", "z-index: 1001" }, backdrops.Select(b => b.GetAttribute("style")));
        Assert.Equal(new[] { true, false }, backdrops.Select(b => b.ClassList.Contains("firstModalContainer")));
        Assert.All(backdrops, b => Assert.Equal("modalEvrivo mediumModal", b.Children[0].ClassName));
        Assert.Equal("B", backdrops[1].QuerySelector("h3").TextContent);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task OutsideClick_ClosesOnlyWhenAllowed(bool outside)
    {
        var cut = RenderHost(p => p.Add(h => h.Outside, outside));
        cut.Render(p => p.Add(h => h.ShowA, true));
        // Le stopPropagation de la boîte arrête le clic avant le fond.
        await Assert.ThrowsAsync<MissingEventHandlerException>(() => cut.Find(".bodyPopUp").ClickAsync(new()));
        Assert.Single(cut.FindAll(".modalContainer"));

        await cut.Find(".modalContainer").ClickAsync(new());
        Assert.Equal(outside ? 0 : 1, cut.FindAll(".modalContainer").Count);
    }

    [Fact]
    public async Task PopUpError_ShowsMessage_AndOkClosesThroughBinding()
    {
        var cut = RenderHost(p => p.Add(h => h.ErrorParameters, new() { ["Message"] = "line 1\nline 2" }));
        cut.Render(p => p.Add(h => h.ShowError, true));
        Assert.Equal("Erreur", cut.Find(".modalContainer h3").TextContent);
        Assert.Equal("line 1\nline 2", cut.Find(".bodyPopUp div").TextContent);

        await cut.Find(".footerPopUp button").ClickAsync(new());
        Assert.False(cut.Instance.ShowError);
        Assert.Empty(cut.FindAll(".modalContainer"));
    }

    [Fact]
    public async Task PopUpError_OnClickOk_ReplacesTheClose()
    {
        var clicked = false;
        var cut = RenderHost(p => p.Add(h => h.ErrorParameters, new() { ["OnClickOk"] = (Action)(() => clicked = true) }));
        cut.Render(p => p.Add(h => h.ShowError, true));
        await cut.Find(".footerPopUp button").ClickAsync(new());
        Assert.True(clicked);
        Assert.Single(cut.FindAll(".modalContainer"));
    }

    [Fact]
    public async Task ShowException_OpensWithTheMessage_AndOkCloses()
    {
        var cut = RenderHost();
        await cut.InvokeAsync(() => cut.Instance.Error.ShowException(new InvalidOperationException("failed")));
        Assert.Equal("failed", cut.Find(".bodyPopUp div").TextContent);

        await cut.Find(".footerPopUp button").ClickAsync(new());
        Assert.Empty(cut.FindAll(".modalContainer"));
    }

    [Fact]
    public async Task Prompt_ReturnsTheModuleAnswer()
    {
        var module = JSInterop.SetupModule("./_content/com.evrivo.lib.modals/exampleJsInterop.js");
        module.Setup<string>("showPrompt", "question").SetResult("answer");
        await using var interop = new ExampleJsInterop(JSInterop.JSRuntime);
        Assert.Equal("answer", await interop.Prompt("question"));
    }
}
