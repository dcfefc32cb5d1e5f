/*
 * Starts in German and checks the translated gallery title, the split-screen camera aspect and the
 * content offset. It also checks that the empty-works arrow moves over time, that the coloring
 * page shows an fps label, and how AlignAlongPath turns each line point.
 */
using System.Linq;
using PaintCraft.Tools;
using PaintCraft.Tools.Filters;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class J26DisplayTests : HostTest
{
    [Fact]
    public void J26_Display_PartsFitTheScreenTranslateTitlesAndTurnLinePoints()
    {
        Application.systemLanguage = SystemLanguage.German;
        Host.Start();

        Assert.Equal("Galerie", Component<Text>("Title").text);
        // 540 / 1920 ≈ 0.281, checked to three places.
        Assert.Equal(540f / 1920, Component<Camera>("SplitScreenCamera").aspect, 3);
        Assert.Equal(-80f, Component<RectTransform>("MainCanvas/Content").offsetMax.y, 2);
        Run("click MenuButton", "click MyWorks");
        Transform arrow = Host.Find("EmptyWorksArrow").transform;
        Vector3 start = arrow.localPosition;
        Run("wait 0.5");
        Assert.NotEqual(start, arrow.localPosition);

        Run("click EmptyWorksButton", "click ANIMALS", "click animals_cat");
        Assert.Contains(Engine.Labels, label => label.EndsWith(" fps)"));

        BrushContext line = new BrushContext(null, new LineConfig(), null);
        line.AddPoint(Vector2.zero, Vector2.zero);
        line.AddPoint(new Vector2(1, 1), Vector2.zero);
        line.AddPoint(new Vector2(2, 1), Vector2.zero);
        ScriptableObject.CreateInstance<AlignAlongPath>().Apply(line);
        // The first point faces the segment to (1, 1), 45 degrees, and the next two lie along the
        // flat segment to (2, 1), 0 degrees, so the last point keeps the last heading.
        Assert.Equal(new[] { 45f, 0f, 0f }, line.Points.Select(p => (float)System.Math.Round(p.Rotation, 3)));
    }
}
