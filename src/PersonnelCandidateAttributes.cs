/// <summary>
/// The core of a candidate profile: skill band, specialization, morale and learning potential
/// bands. The band values index the ranges of PersonnelManagerConstants (5, 3 and 3 of them), so
/// the data may give them by number.
/// </summary>
public class PersonnelCandidateAttributes
{
	public enum SkillsetT
	{
		VeryLow,
		Low,
		Medium,
		High,
		VeryHigh
	}

	public enum SpecializationT
	{
		None,
		VerySkilledInTwoAreas,
		Specialist
	}

	public enum MoraleT
	{
		Low,
		Medium,
		High
	}

	public enum LearningPotentialT
	{
		Low,
		Medium,
		High
	}

	public SkillsetT SkillSet { get; private set; }
	public SpecializationT Specialization { get; private set; }
	public MoraleT Morale { get; private set; }
	public LearningPotentialT LearningPotential { get; private set; }

	public PersonnelCandidateAttributes(SkillsetT skillSet, SpecializationT specialization, MoraleT morale, LearningPotentialT learningPotential)
	{
		SkillSet = skillSet;
		Specialization = specialization;
		Morale = morale;
		LearningPotential = learningPotential;
	}
}
