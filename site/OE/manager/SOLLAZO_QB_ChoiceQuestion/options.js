// Writes the option rows of the form (.opt text, .ans answer box) into its hfoption field as
// [{"v":text,"a":"true"|"false"}]; no filled row leaves it empty.
function collectOptions(form) {
    var texts = form.querySelectorAll('.opt'), answers = form.querySelectorAll('.ans'), options = [];
    for (var i = 0; i < texts.length; i++)
        if (texts[i].value != '')
            options.push({ v: texts[i].value, a: answers[i].checked ? 'true' : 'false' });
    form.hfoption.value = options.length ? JSON.stringify(options) : '';
}
