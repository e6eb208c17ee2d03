/*
 * Checks the look-changing commands of posemod_commands_yan on the fresh scene that Cutscene.Start
 * builds. They cover hair, eyes, blush, blend shapes, accessories, textures, clothing meshes and
 * rigged attachments, for students and for Yan. Static commands are called through the alias C and
 * the rest on the command object, some of them on the YanSim.Yan_Student wrapper, whose overloads
 * write other material slots. The texture tests use the command object's Tex and Tex2 textures, or
 * PNG headers written into StreamingAssets. The hairstyle and accessory tests also pin down where
 * out-of-range indices end.
 */
using System.IO;
using System.Linq;
using kgcorlib;
using posemod_yanscmds;
using UnityEngine;
using Xunit;
using C = posemod_yanscmds.posemod_commands_yan;

namespace tests
{
    public class LookTests
    {
        [Fact]
        public void J9_HairEyesAndAccessories()
        {
            posemod_commands_yan commands = Cutscene.Start();
            YandereScript yan = commands.Yan;
            StudentScript student = Cutscene.Student(1);
            Color red = new Color(1f, 0f, 0f);

            // yanhair(2) turns on Yan's hairstyle 2. listhairs then writes the hairstyle names to
            // hairs.txt in StreamingAssets, one per line.
            commands.yanhair(2);
            commands.listhairs();
            // haircolor has both a float overload and a Color overload, and both colour the hair
            // renderer's material.
            C.haircolor(student, 0f, 1f, 0f);
            C.righteyecolor(student, red);
            C.lefteyecolor(student, red);
            // The blush goes to _BlendAmount on material slot 2. shape2 takes the student's name
            // and the blend-shape index as strings, so "2" with 40 gives weight 40 on shape 2.
            C.studentblush(student, 0.5f);
            C.shape2("Student_1", "2", 40f);

            Assert.True(yan.Hairstyles[2].active);
            Assert.Equal(new[] { "NoHair", "Ponytail", "Twintails" }, File.ReadAllLines(Application.streamingAssetsPath + "/hairs.txt"));
            Assert.Equal(new Color(0f, 1f, 0f), student.Cosmetic.HairRenderer.material.color);
            Assert.Equal(red, student.Cosmetic.RightEyeRenderer.material.color);
            Assert.Equal(red, student.Cosmetic.LeftEyeRenderer.material.color);
            Assert.Equal(0.5f, student.MyRenderer.materials[2].GetFloat("_BlendAmount"));
            Assert.Equal(40f, student.MyRenderer.GetBlendShapeWeight(2));

            // randstuds picks a hairstyle of 1 or 2 and gives both eyes the new hair colour, so
            // the eye checks compare against the hair instead of fixed values.
            C.randstuds(student);
            Assert.InRange(student.Cosmetic.Hairstyle, 1, 2);
            Assert.Equal(student.Cosmetic.HairRenderer.material.color, student.Cosmetic.LeftEyeRenderer.material.color);
            Assert.Equal(student.Cosmetic.HairRenderer.material.color, student.Cosmetic.RightEyeRenderer.material.color);

            GameObject loose = new GameObject("Bow");
            // dostudhair and hairfromyanto each add a Ponytail(Clone) under the head, hence the
            // count of 2. hairfromyanto2 names its copy by its third argument, so Twintails(Clone)
            // stays single and a Pigtails object appears.
            commands.dostudhair(student, "Ponytail");
            commands.dostudhair2(student, "Twintails");
            commands.hairfromyanto(student, "Ponytail");
            commands.hairfromyanto2(student, "Twintails", "Pigtails");
            // dostudhair3 takes the object first and moves it under the other student's head.
            // delistudhair, with the same argument order, moves it back to the first student's
            // head.
            C.dostudhair3(loose, Cutscene.Student(2));
            Assert.Equal(2, student.Head.GetComponentsInChildren<Transform>(true).Count(t => t.name == "Ponytail(Clone)"));
            Assert.Single(student.Head.GetComponentsInChildren<Transform>(true), t => t.name == "Twintails(Clone)");
            Assert.Single(student.Head.GetComponentsInChildren<Transform>(true), t => t.name == "Pigtails");
            Assert.Same(Cutscene.Student(2).Head, loose.transform.parent);
            C.delistudhair(loose, student);
            Assert.Same(student.Head, loose.transform.parent);

            // deliyanhair moves the loose object onto Yan's head and gives it the layer of Yan's
            // renderer. The hairtoyan copy gets the layer of Yan's own object, and hairtoyan2
            // names its copy ChanHair.
            commands.deliyanhair(loose);
            commands.hairtoyan("SpikyHair");
            commands.hairtoyan2("PonytailHair", "ChanHair");
            commands.dostudaccessory(student, 1);
            Assert.Same(yan.Head, loose.transform.parent);
            Assert.Equal(yan.MyRenderer.gameObject.layer, loose.layer);
            Transform spiky = yan.Head.GetComponentsInChildren<Transform>(true).Single(t => t.name == "SpikyHair(Clone)");
            Assert.Equal(yan.gameObject.layer, spiky.gameObject.layer);
            Assert.Single(yan.Head.GetComponentsInChildren<Transform>(true), t => t.name == "ChanHair");
            // The mask is searched for under the RightHand that FindSibling finds from the
            // student's transform, and it must be active after dostudaccessory(1).
            GameObject mask = kgcorlib.kgcorlib.FindSibling(student.transform, "RightHand").GetComponentsInChildren<Transform>(true).Single(t => t.name == "Mask(Clone)").gameObject;
            Assert.True(mask.active);
        }

        [Fact]
        public void J9_HairstyleWrapsAndRemoves()
        {
            Cutscene.Start();
            CosmeticScript male = Cutscene.Student(2).Cosmetic;
            CosmeticScript teacher = Cutscene.Student(3).Cosmetic;
            CosmeticScript female = Cutscene.Student(1).Cosmetic;
            // The colour is set before the style switch, and the check on MaleHairRenderers[2]
            // below shows that this renderer carries it afterwards.
            C.haircolor(Cutscene.Student(2), new Color(0f, 0f, 1f));

            // Style 2 turns MaleHair[2] on and leaves MaleHair[1] off.
            C.hairstyle(Cutscene.Student(2), 2);
            Assert.True(male.MaleHair[2].active);
            Assert.False(male.MaleHair[1].active);
            Assert.Equal(new Color(0f, 0f, 1f), male.MaleHairRenderers[2].material.color);
            // Out-of-range styles end up as follows: 7 for this male gives style 1, 9 for the
            // teacher shows TeacherHair[1], and -1 for the female hides every female hairstyle.
            C.hairstyle(Cutscene.Student(2), 7);
            Assert.Equal(1, male.Hairstyle);
            Assert.True(male.MaleHair[1].active);
            C.hairstyle(Cutscene.Student(3), 9);
            Assert.True(teacher.TeacherHair[1].active);
            C.hairstyle(Cutscene.Student(1), -1);
            Assert.DoesNotContain(female.FemaleHair, h => h.active);
        }

        [Fact]
        public void J9_SetAccessoryIndices()
        {
            Cutscene.Start();
            StudentScript student = Cutscene.Student(1);
            GameObject[] props = { student.OccultBook, student.Armband, student.Bento, student.SmartPhone, student.Pen, student.Cosmetic.LeftStockings[0], student.Cosmetic.RightStockings[0] };

            // Turning indices 0 to 7 off hides all seven props. Turning 7 and 4 back on shows only
            // the phone, so 4 is the phone and 7 is none of these props; 6 turns on both
            // stockings.
            for (int i = 0; i <= 7; i++)
                C.setaccessory(student, i, false);
            Assert.DoesNotContain(props, p => p.active);

            C.setaccessory(student, 7, true);
            C.setaccessory(student, 4, true);
            Assert.Equal(new[] { student.SmartPhone }, props.Where(p => p.active));
            C.setaccessory(student, 6, true);
            Assert.True(student.Cosmetic.LeftStockings[0].active && student.Cosmetic.RightStockings[0].active);
        }

        [Fact]
        public void J10_TexturesAndClothing()
        {
            posemod_commands_yan commands = Cutscene.Start();
            Texture2D tex = commands.ThisCutscene._Tex;
            StudentScript female = Cutscene.Student(1);
            StudentScript male = Cutscene.Student(2);
            female.Indoors = true;

            // studstex(0, false, false) gives the female's slot 0 a texture named Tex+Tex2, not
            // Tex itself, and leaves Tex off the teacher's slot 0.
            commands.studstex(0, false, false);
            Assert.Equal("Tex+Tex2", female.MyRenderer.materials[0].mainTexture.name);
            Assert.NotSame(tex, Cutscene.Student(3).MyRenderer.materials[0].mainTexture);
            // On a StudentScript, studtex writes Tex to the given slot, studtex2 writes Tex to
            // slot 2, and studtex3 writes the Tex+Tex2 texture to slot 1.
            commands.studtex(male, 1);
            Assert.Same(tex, male.MyRenderer.materials[1].mainTexture);
            commands.studtex2(male);
            Assert.Same(tex, male.MyRenderer.materials[2].mainTexture);
            commands.studtex3(female);
            Assert.Equal("Tex+Tex2", female.MyRenderer.materials[1].mainTexture.name);

            // The Yan_Student overloads write elsewhere: studtex with 2 writes Tex+Tex2 instead of
            // Tex, studtex3 writes slot 0 instead of 1, and studtex2 writes Tex to slot 0 instead
            // of 2.
            YanSim.Yan_Student kgMale = new YanSim.Yan_Student(male);
            commands.studtex(new YanSim.Yan_Student(female), 2);
            commands.studtex3(kgMale);
            Assert.Equal("Tex+Tex2", female.MyRenderer.materials[2].mainTexture.name);
            Assert.Equal("Tex+Tex2", male.MyRenderer.materials[0].mainTexture.name);
            commands.studtex2(kgMale);
            Assert.Same(tex, male.MyRenderer.materials[0].mainTexture);
            // After the two calls, both edit flags on the wrapper must be set.
            C.charactertoedit(kgMale, true);
            C.charactertoedit2(kgMale, true);
            Assert.True(kgMale.EditMode && kgMale.EditMode2);

            // nulltexture takes a StudentScript and nulltexture2 a GameObject; both clear
            // mainTexture in the given slot.
            C.nulltexture(0, male);
            C.nulltexture2(1, male.gameObject);
            Assert.Null(male.MyRenderer.materials[0].mainTexture);
            Assert.Null(male.MyRenderer.materials[1].mainTexture);

            YandereScript yan = commands.Yan;
            // Each Yan command stores Tex: in material 0 of hairstyle 1, as FaceTexture, in
            // CasualTextures[2] and in UniformTextures[3]. deliyanhairtex needs only a Renderer
            // with one material on the object it is given.
            commands.yanhairtex(1, 0);
            commands.yanfacetex();
            commands.yancasualtex(2);
            commands.yanuniformtex(3);
            GameObject bow = new GameObject("Bow");
            bow.AddComponent<Renderer>().materials = new[] { new Material() };
            commands.deliyanhairtex(bow);
            Assert.Same(tex, yan.Hairstyles[1].GetComponent<Renderer>().materials[0].mainTexture);
            Assert.Same(tex, yan.FaceTexture);
            Assert.Same(tex, yan.CasualTextures[2]);
            Assert.Same(tex, yan.UniformTextures[3]);
            Assert.Same(tex, bow.GetComponent<Renderer>().materials[0].mainTexture);

            // setuniform swaps this male's mesh for MaleUniforms[3], and yansetuniform does the
            // same for Yan from Uniforms.
            C.setuniform(male, 3);
            Assert.Same(male.Cosmetic.MaleUniforms[3], male.MyRenderer.sharedMesh);
            commands.yansetuniform(2);
            Assert.Same(yan.Uniforms[2], yan.MyRenderer.sharedMesh);
        }

        [Fact]
        public void J10_SetClothingBranches()
        {
            posemod_commands_yan commands = Cutscene.Start();
            StudentScript female = Cutscene.Student(1);
            StudentScript male = Cutscene.Student(2);
            Mesh before = male.MyRenderer.sharedMesh;

            // Clothing 2 sets Schoolwear to 2 and uses Yan's SchoolSwimsuit mesh.
            commands.setclothing(female, 2);
            Assert.Equal(2, female.Schoolwear);
            Assert.Same(commands.Yan.SchoolSwimsuit, female.MyRenderer.sharedMesh);

            // Clothing 4 lays out the slots by gender. The female gets JudoGiMesh and her face
            // texture in slot 2; the male gets his face texture in slot 1 and JudoGiTexture in
            // slot 2.
            commands.setclothing(female, 4);
            commands.setclothing(male, 4);
            Assert.Same(female.JudoGiMesh, female.MyRenderer.sharedMesh);
            Assert.Same(female.Cosmetic.FaceTexture, female.MyRenderer.materials[2].mainTexture);
            Assert.Same(male.Cosmetic.FaceTexture, male.MyRenderer.materials[1].mainTexture);
            Assert.Same(male.JudoGiTexture, male.MyRenderer.materials[2].mainTexture);

            // The mesh is put back first, so the next check shows that clothing 5 leaves a male's
            // mesh alone while copying Yan's SwimsuitTexture.
            male.MyRenderer.sharedMesh = before;
            commands.setclothing(male, 5);
            Assert.Same(before, male.MyRenderer.sharedMesh);
            Assert.Same(commands.Yan.SwimsuitTexture, male.SwimsuitTexture);
        }

        [Fact]
        public void J10_FaceAndBodyTextureBranches()
        {
            Cutscene.Start();
            // Only a 300 by 200 PNG header is written. The commands take the file name relative to
            // StreamingAssets/PoseMod, and the width and height checks read those sizes back.
            Cutscene.Png(Application.streamingAssetsPath + "/PoseMod/face.png", 300, 200);
            StudentScript female = Cutscene.Student(1);
            StudentScript male = Cutscene.Student(2);
            StudentScript teacher = Cutscene.Student(3);

            // A female's face goes to Cosmetic.FaceTexture and slot 2, and a male's face goes to
            // FaceTextures[0]. A male body texture becomes UniformTexture and is also stored in
            // MaleUniformTextures at StudentGlobals.MaleUniform and in MouthTextures[2].
            C.setstudentfacetexture(female, "face.png");
            C.setstudentfacetexture(male, "face.png");
            C.setstudentbodytexture(male, "face.png");
            Assert.Equal(300, female.Cosmetic.FaceTexture.width);
            Assert.Same(female.Cosmetic.FaceTexture, female.MyRenderer.materials[2].mainTexture);
            Assert.Equal(200, male.Cosmetic.FaceTextures[0].height);
            Assert.Same(male.Cosmetic.UniformTexture, male.Cosmetic.MaleUniformTextures[StudentGlobals.MaleUniform]);
            Assert.Same(male.Cosmetic.UniformTexture, male.Cosmetic.MouthTextures[2]);

            // For a teacher, face and body leave DefaultFaceTexture in slot 1 and
            // TeacherBodyTexture in slot 2, and no FaceTextures entry is filled.
            C.setstudentfacetexture(teacher, "face.png");
            C.setstudentbodytexture(teacher, "face.png");
            Assert.Same(teacher.Cosmetic.DefaultFaceTexture, teacher.MyRenderer.materials[1].mainTexture);
            Assert.Same(teacher.Cosmetic.TeacherBodyTexture, teacher.MyRenderer.materials[2].mainTexture);
            Assert.Null(teacher.Cosmetic.FaceTextures[0]);
            // As nurse, the body file goes to NurseMaterials[4], and NurseMaterials[2] gets the
            // same texture.
            teacher.Cosmetic.Club = ClubType.Nurse;
            C.setstudentbodytexture(teacher, "face.png");
            Assert.Equal(300, teacher.Cosmetic.NurseMaterials[4].mainTexture.width);
            Assert.Same(teacher.Cosmetic.NurseMaterials[2].mainTexture, teacher.Cosmetic.NurseMaterials[4].mainTexture);
            // A male marked as teacher in the GymTeacher club shows CoachFaceTexture in slot 0.
            male.Cosmetic.Teacher = true;
            male.Cosmetic.Club = ClubType.GymTeacher;
            C.setstudentfacetexture(male, "face.png");
            Assert.Same(male.Cosmetic.CoachFaceTexture, male.MyRenderer.materials[0].mainTexture);

            // In the Ganguro club, body slot 0 gets FemaleUniformTextures[7], and nothing is
            // stored at the StudentGlobals.FemaleUniform index.
            female.Cosmetic.Club = ClubType.Ganguro;
            C.setstudentbodytexture(female, "face.png");
            Assert.Same(female.Cosmetic.FemaleUniformTextures[7], female.MyRenderer.materials[0].mainTexture);
            Assert.Null(female.Cosmetic.FemaleUniformTextures[StudentGlobals.FemaleUniform]);
        }

        [Fact]
        public void J11_RiggedAccessoryAttachesToTheSkeleton()
        {
            posemod_commands_yan commands = Cutscene.Start();
            GameObject yan = commands.Yan.gameObject;
            GameObject accessory = new GameObject("Wings");
            SkinnedMeshRenderer wings = accessory.AddComponent<SkinnedMeshRenderer>();
            wings.sharedMesh = new Mesh();
            wings.bones = new[] { new GameObject("LeftBreast").transform, new GameObject("Head").transform };
            GameObject materials = new GameObject("WingMaterials");
            materials.AddComponent<Renderer>().materials = new[] { new Material { name = "Feathers" } };

            // Afterwards, two skinned renderers with the Wings mesh sit under Yan, named Wings and
            // Halo in that order. The checks follow two frames of 0.1 s.
            C.riggedaccessoryattacher(yan, accessory, materials);
            C.riggedaccessoryattacher2(yan, accessory, materials, "Halo");
            Cutscene.Frames(2, 0.1f);

            SkinnedMeshRenderer[] attached = yan.GetComponentsInChildren<SkinnedMeshRenderer>(true).Where(r => r.sharedMesh == wings.sharedMesh).ToArray();
            Assert.Equal(new[] { "Wings", "Halo" }, attached.Select(r => r.name));
            // The first bone comes out as a transform named LeftBreast three levels below Yan's
            // root, and the second as Yan's Head.
            Transform[] bones = attached[0].bones;
            Assert.Equal("LeftBreast", bones[0].name);
            Assert.Same(commands.Yan.Head, bones[1]);
            Assert.Same(yan.transform, bones[0].parent.parent.parent);
            // Halo uses the Feathers material taken from the renderer on the third argument.
            Assert.Equal("Feathers", attached[1].material.name);

            GameObject model = new GameObject("Model");
            GameObject modelHead = new GameObject("Head");
            modelHead.transform.SetParent(model.transform, false);
            modelHead.transform.localPosition = new Vector3(0f, 5f, 0f);
            // attachskinnedmeshtoyan moves the model's Head child onto Yan's Head and zeroes its
            // local position, which was 0, 5, 0 before.
            C.attachskinnedmeshtoyan(model);
            Assert.Same(commands.Yan.Head, modelHead.transform.parent);
            Assert.Equal(Vector3.zero, modelHead.transform.localPosition);

            // Both layer commands set layer 13, one on the model and one on its Head child.
            commands.layertoyan(model);
            commands.layertoyan2(modelHead);
            Assert.Equal(13, model.layer);
            Assert.Equal(13, modelHead.layer);
        }
    }
}
