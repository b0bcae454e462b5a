/*
 * Scripted action that finds mesh parts of the entity by sequence name and, for each match, can
 * randomize the frame rate, switch the sequence and show or hide the part. Settings come from JSON
 * in loadFromJson. process changes parts only when all conditions pass, and calls the completion
 * callback either way.
 */
using ni.animation.mesh;
using ni.game.logic.actions;
using ni.game.logic.features;
using ni.serialization;
using ni.utils.math;
using ni.utils.str;
using b;
using d;
using TweenSetters;

namespace dracula.logic.features
{
    public class ChangePartAction : ActionBase
    {
		private string myPartName;

		/// <summary>
		/// When true, a part matches only on an exact name; when false, any part whose name
		/// contains myPartName matches. Read from the JSON key "searchFoolName", default true.
		/// </summary>
		private bool searchFullName = true;

		private bool isRandomFPS;

		private bool isShow;

		private Str mySequence;

		public override void loadFromJson(JsonSerializer json)
		{
			base.loadFromJson(json);
			this.myPartName = json.getString("partName", "");
			this.mySequence = json.getStr("sequence");
			this.searchFullName = json.getBool("searchFoolName", true);
			this.isRandomFPS = json.getBool("randomFPS", false);
			this.isShow = json.getBool("show", true);
		}

		public override ActionBase createInstance()
		{
			return new ChangePartAction();
		}

		public override void process(FeatureBase feature, Entity entity, CompletionCallback complete)
		{
			base.process(feature, entity, complete);
			if (base.checkAllConditions(entity))
			{
				System.Collections.Generic.List<SequencePart> parts = entity.getComponent<MeshPartsComponent>(MeshPartsComponent.componentType).getMeshAnimator().getParts();
				// Every matching part is changed, not just the first one found.
				if (this.searchFullName)
				{
					for (int i = 0; i < parts.Count; i++)
					{
						if (parts[i].mySequenceName == Str.create(this.myPartName))
						{
							MeshAnimator meshAnimator = (MeshAnimator)parts[i].mySequencePart;
							if (this.isRandomFPS)
							{
								// The random rate is set for mySequence before that sequence is
								// switched on below.
								meshAnimator.setSequenceFPS(this.mySequence, NIMathUtils.randomNormal(10, 20));
							}
							if (!Str.isNullOrEmpty(this.mySequence))
							{
								meshAnimator.setSequence(this.mySequence, SequenceSwitchType.Normal);
							}
							meshAnimator.setActive(this.isShow);
						}
					}
				}
				else
				{
					for (int j = 0; j < parts.Count; j++)
					{
						if (parts[j].mySequenceName.ToString().Contains(this.myPartName))
						{
							MeshAnimator meshAnimator = (MeshAnimator)parts[j].mySequencePart;
							if (this.isRandomFPS)
							{
								meshAnimator.setSequenceFPS(this.mySequence, NIMathUtils.randomNormal(10, 20));
							}
							if (!Str.isNullOrEmpty(this.mySequence))
							{
								meshAnimator.setSequence(this.mySequence, SequenceSwitchType.Normal);
							}
							meshAnimator.setActive(this.isShow);
						}
					}
				}
			}
			// Called whether or not the conditions held, so the action chain always continues.
			complete();
		}
    }
}
