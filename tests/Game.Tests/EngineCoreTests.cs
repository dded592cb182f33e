using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EngineCoreTests : EngineTest
    {
        class Probe : MonoBehaviour
        {
            public List<string> log = new List<string>();
            public Transform target;
            public Probe other;
            [SerializeField] List<Transform> marks = new List<Transform>();
            public List<Transform> Marks => marks;
            void Awake() => log.Add("Awake");
            void OnEnable() => log.Add("OnEnable");
            void Start() => log.Add("Start@" + Time.frameCount);
            void Update() => log.Add("Update");
            void OnDisable() => log.Add("OnDisable");
            void OnDestroy() => log.Add("OnDestroy");
            void OnTriggerEnter2D(Collider2D c) => log.Add("Enter " + c.name);
            void OnTriggerStay2D(Collider2D c) => log.Add("Stay");
            void OnTriggerExit2D(Collider2D c) => log.Add("Exit " + c.name);
            public IEnumerator Wait(float s) { log.Add("begin"); yield return new WaitForSeconds(s); log.Add("waited@" + Time.frameCount); yield return Inner(); log.Add("end@" + Time.frameCount); }
            IEnumerator Inner() { yield return null; log.Add("inner@" + Time.frameCount); }
        }

        [Fact]
        public void LifecycleAndCoroutinesFollowUnityOrderAndGameTime()
        {
            var p = new GameObject("a").AddComponent<Probe>();
            Assert.Equal(new[] { "Awake", "OnEnable" }, p.log);
            p.StartCoroutine(p.Wait(0.5f));
            Assert.Equal("begin", p.log[2]);
            Engine.Step(0.25f);
            Assert.Equal(new[] { "Start@1", "Update" }, p.log.GetRange(3, 2));
            Engine.Step(0.25f); // t = 0.5: the wait ends this frame, the nested routine goes on next frame
            Assert.Contains("waited@2", p.log);
            Engine.Step(0.25f);
            Assert.Contains("inner@3", p.log);
            Assert.Contains("end@3", p.log);

            p.StartCoroutine(p.Wait(1f));
            p.enabled = false; // disabling stops Update but not the coroutine
            Engine.Run(1f);
            Assert.Equal("OnDisable", p.log[p.log.IndexOf("begin", 6) + 1]);
            Assert.Contains("waited@63", p.log);
            p.StartCoroutine(p.Wait(1f));
            p.gameObject.SetActive(false); // deactivating stops it
            p.enabled = true;
            Engine.Run(2f);
            Assert.Equal(2, p.log.FindAll(s => s.StartsWith("waited")).Count);
            Object.Destroy(p.gameObject);
            Assert.True(p);
            Engine.Step(0.1f);
            Assert.False(p);
            Assert.Equal("OnDestroy", p.log[p.log.Count - 1]);
        }

        [Fact]
        public void InstantiateClonesTreeAndPointsInnerReferencesAtClones()
        {
            var outside = new GameObject("outside").transform;
            var prefab = new GameObject("enemy");
            prefab.SetActive(false);
            var child = new GameObject("gun").transform;
            child.SetParent(prefab.transform);
            child.localPosition = new Vector3(1, 0, 0);
            var p = prefab.AddComponent<Probe>();
            p.target = child; p.other = outside.gameObject.AddComponent<Probe>();
            p.Marks.Add(child); p.Marks.Add(outside);
            Assert.Empty(p.log);

            var clone = Object.Instantiate(p, new Vector3(5, 2, 0), Quaternion.identity);
            Assert.Equal("enemy(Clone)", clone.name);
            Assert.False(clone.gameObject.activeSelf);
            Assert.Empty(clone.log);
            Assert.NotSame(child, clone.target);
            Assert.Same(clone.transform.Find("gun"), clone.target);
            Assert.Equal(new Vector3(6, 2, 0), clone.target.position);
            Assert.Same(p.other, clone.other);
            Assert.Equal(new[] { clone.target, outside }, clone.Marks);
            Assert.NotSame(p.Marks, clone.Marks);
            clone.gameObject.SetActive(true);
            Assert.Equal(new[] { "Awake", "OnEnable" }, clone.log);
        }

        [Fact]
        public void TriggersEnterStayExitAndRaycastHitsNearest()
        {
            var a = new GameObject("a").AddComponent<Probe>();
            a.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
            var b = new GameObject("b").AddComponent<Probe>();
            b.gameObject.AddComponent<CircleCollider2D>();
            var body = b.gameObject.AddComponent<Rigidbody2D>();
            b.transform.position = new Vector3(3, 0);
            body.velocity = new Vector2(-60, 0);
            Engine.Step(1 / 60f); // moves to x = 2: apart
            Assert.DoesNotContain("Enter b", a.log);
            Engine.Step(1 / 60f); // x = 1: the edges only touch
            Engine.Step(1 / 60f); // x = 0: overlapping
            Assert.Contains("Enter b", a.log);
            Assert.Contains("Enter a", b.log);
            body.velocity = Vector2.zero;
            Engine.Step(1 / 60f);
            Assert.Equal("Stay", a.log[a.log.Count - 2]);
            a.gameObject.SetActive(false);
            Engine.Step(1 / 60f);
            Assert.Contains("Exit a", b.log);

            var hit = Physics2D.Raycast(new Vector2(0, 10), Vector2.down, 20);
            Assert.Same(b.GetComponent<Collider2D>(), hit.collider);
            Assert.Equal(new Vector2(0, 0.5f), hit.point);
            Assert.False(Physics2D.Raycast(new Vector2(0, 10), Vector2.down, 5));
        }
    }
}
