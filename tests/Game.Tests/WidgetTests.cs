/*
 * Covers small UI and visual scripts, mostly by calling their handlers directly and sometimes by
 * stepping frames to run Update. Child parents a new component object under another object. Logged
 * captures whatever an action writes to the console, so scripts that only print can still be
 * checked.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class WidgetTests : EngineTest
    {
        internal static T Child<T>(GameObject parent, string name) where T : Component
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go.AddComponent<T>();
        }

        /// <summary>
        /// Console.Out is restored in finally, so a throwing action still leaves the console as it
        /// was; the captured text is returned either way.
        /// </summary>
        internal static string Logged(Action action)
        {
            var old = Console.Out;
            var w = new StringWriter();
            Console.SetOut(w);
            try { action(); } finally { Console.SetOut(old); }
            return w.ToString();
        }

        [Fact]
        public void ButtonStateFadesOnExitAndShowsOnEnter()
        {
            var s = new GameObject("Btn").AddComponent<ButtonState>();
            s.Img = s.gameObject.AddComponent<Image>();
            s.Img.color = Color.red;
            // Exit changes the red color to green 1 and alpha 76/255, about 0.298; enter brings
            // alpha back to 1.
            s.OnPointerExit(new PointerEventData(null));
            Assert.Equal(76 / 255f, s.Img.color.a, 3);
            Assert.Equal(1f, s.Img.color.g);
            s.OnPointerEnter(new PointerEventData(null));
            Assert.Equal(1f, s.Img.color.a);
        }

        [Fact]
        public void ButtonToggleSwapsActiveSide()
        {
            var t = new GameObject("Toggle").AddComponent<ButtonToggle>();
            var left = Child<Image>(t.gameObject, "Left"); var right = Child<Image>(t.gameObject, "Right");
            var txtLeft = Child<Text>(t.gameObject, "TextLeft"); var txtRight = Child<Text>(t.gameObject, "TextRight");
            // Sets the four private colors: active text red, active background green, inactive
            // text blue, inactive background black at 0.5 alpha. SetOn gives the right side the
            // active colors, and SetOff gives them to the left.
            JsonUtility.FromJsonOverwrite("{\"_activeTextColor\":{\"r\":1,\"a\":1},\"_activeBgColor\":{\"g\":1,\"a\":1}," +
                "\"_deactiveTextColor\":{\"b\":1,\"a\":1},\"_deactiveBgColor\":{\"a\":0.5}}", t);
            t.UpdateRefercences();
            t.SetOn();
            Assert.Equal(new Color(0, 1, 0, 1), right.color); Assert.Equal(new Color(1, 0, 0, 1), txtRight.color);
            Assert.Equal(new Color(0, 0, 0, 0.5f), left.color); Assert.Equal(new Color(0, 0, 1, 1), txtLeft.color);
            t.SetOff();
            Assert.Equal(new Color(0, 1, 0, 1), left.color); Assert.Equal(new Color(1, 0, 0, 1), txtLeft.color);
            Assert.Equal(new Color(0, 0, 0, 0.5f), right.color); Assert.Equal(new Color(0, 0, 1, 1), txtRight.color);
        }

        [Fact]
        public void BackButtonClickRaisesBackEvent()
        {
            var go = new GameObject("Back");
            var back = go.AddComponent<BackButtonEvent>();
            var button = go.AddComponent<Button>();
            button.onClick.AddListener(back.BackButtonClicked);
            // This first click happens before any listener is added and must not throw; raised
            // counts only the second click, so it ends at 1.
            button.onClick.Invoke();
            int raised = 0;
            if (back.BackEvent == null) back.BackEvent = new UnityEngine.Events.UnityEvent();
            back.BackEvent.AddListener(() => raised++);
            button.onClick.Invoke();
            Assert.Equal(1, raised);
        }

        [Fact]
        public void SpinItemShowsHighlightOnlyWhileSelected()
        {
            var item = new GameObject("Item").AddComponent<SpinItem>();
            var select = Child<Image>(item.gameObject, "Select");
            Child<Image>(item.gameObject, "Icon");
            // The Select and Icon children exist before EditorInit, and ResetItem hides the
            // highlight just as SetDeselect does.
            item.EditorInit();
            item.SetSelect();
            Assert.True(select.gameObject.activeSelf);
            item.SetDeselect();
            Assert.False(select.gameObject.activeSelf);
            item.SetSelect();
            item.ResetItem();
            Assert.False(select.gameObject.activeSelf);
        }

        [Fact]
        public void RaycastFilterAcceptsOnlyPointsInsideCollider()
        {
            var go = new GameObject("Shape");
            go.AddComponent<CircleCollider2D>().radius = 1f;
            var filter = go.AddComponent<Collider2DRaycastFilter>();
            // For a circle of radius 1 at the origin, (0.5, 0.5) lies about 0.707 from the center,
            // inside, and (0.9, 0.9) about 1.273, outside.
            Assert.True(filter.IsRaycastLocationValid(new Vector2(0.5f, 0.5f), null));
            Assert.False(filter.IsRaycastLocationValid(new Vector2(0.9f, 0.9f), null));
        }

        [Fact]
        public void ReadPositionAndReadMeshReport()
        {
            var parent = new GameObject("Parent");
            parent.transform.position = new Vector3(1, 0, 0);
            var read = Child<ReadPosition>(parent, "Child");
            read.transform.localPosition = new Vector3(2, 0, 0);
            // Parent at x 1 plus local x 2 gives a world x of 3, read after one frame.
            Engine.Step(1 / 60f);
            Assert.Equal(new Vector3(2, 0, 0), read.LocalPosition);
            Assert.Equal(new Vector3(3, 0, 0), read.WorldPosition);

            var mesh = parent.AddComponent<ReadMesh>();
            mesh.mesh = parent.AddComponent<MeshFilter>();
            mesh.mesh.sharedMesh = new Mesh { vertices = new Vector3[5] };
            // CountMesh prints the shared mesh's vertex count, here 5.
            Assert.Equal("5", Logged(mesh.CountMesh).Trim());
        }

        [Fact]
        public void EffectMoveTravelsVelocityPerSecond()
        {
            var move = new GameObject("Fx").AddComponent<EffectMove>();
            // With no field set, one second of frames leaves the object near x = -1.
            Engine.Run(1f);
            Assert.Equal(-1f, move.transform.position.x, 3);
        }

        [Fact]
        public void MoveFollowXCamKeepsOneLayerActive()
        {
            var follow = new GameObject("Bg").AddComponent<MoveFollowXCam>();
            follow.Follows = new System.Collections.Generic.List<GameObject> { new GameObject("A"), new GameObject("B") };
            follow.UpdateBackgroundFollow(1);
            Assert.False(follow.Follows[0].activeSelf);
            Assert.True(follow.Follows[1].activeSelf);
            // Index 1 activates the second layer and deactivates the first. With index 2 the call
            // throws, yet the second layer has already been deactivated.
            Assert.ThrowsAny<ArgumentOutOfRangeException>(() => follow.UpdateBackgroundFollow(2));
            Assert.False(follow.Follows[1].activeSelf);
        }

        [Fact]
        public void Intro2EachClickRaisesState()
        {
            var go = new GameObject("Intro");
            var ani = go.AddComponent<Animator>();
            go.AddComponent<Intro2>();
            // The animator starts in "Start", and the first frame sets State to 0. Each mouse
            // press raises State by one. Deactivating and reactivating the object resets it to 0.
            Assert.Equal("Start", ani.CurrentState);
            Engine.Step(1 / 60f);
            Assert.Equal(0, ani.GetInteger("State"));
            Input.SetMouseButtonDown(0);
            Engine.Run(0.5f);
            Assert.Equal(1, ani.GetInteger("State"));
            Input.SetMouseButtonDown(0);
            Engine.Step(1 / 60f);
            Assert.Equal(2, ani.GetInteger("State"));
            go.SetActive(false);
            go.SetActive(true);
            Assert.Equal(0, ani.GetInteger("State"));
        }
    }
}
